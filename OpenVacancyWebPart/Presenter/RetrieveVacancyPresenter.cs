/*
 * Turns search criteria into a CAML query, fetches list items through RetrieveVacancyRepository
 * and pushes the results into the view's write-only properties. Each public method opens the list
 * again from the URL and list name fixed at construction. A caller reads results only from the
 * view, after the call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using DORDATIA.OpenVacancyWebPart.Model;
using DORDATIA.OpenVacancyWebPart.View;
using Microsoft.SharePoint;

namespace DORDATIA.OpenVacancyWebPart.Presenter
{
    public class RetrieveVacancyPresenter
    {
        private readonly IListVacancyView _view;
        private readonly string _url;
        private readonly string _listName;
        private readonly RetrieveVacancyRepository _retrieveRepository = new RetrieveVacancyRepository();

        public RetrieveVacancyPresenter(IListVacancyView view, string url, string listName)
        {
            _view = view;
            _url = url;
            _listName = listName;
        }

        /// <summary>
        /// Pushes the vacancies whose title contains jobTitle and whose type and status equal the
        /// others. A criterion left empty filters nothing.
        /// </summary>
        public void SearchVacancy(string jobTitle, string vacancyType, string status)
        {
            // With all three criteria set, Aggregate gives And(And(title, type), status); with one
            // set, that condition stands alone.
            List<string> _conditions = new List<string>();
            if (!String.IsNullOrEmpty(jobTitle))
                _conditions.Add(Condition("Contains", "JobTitle", "Text", jobTitle));
            if (!String.IsNullOrEmpty(vacancyType))
                _conditions.Add(Condition("Eq", "VacancyType", "Choice", vacancyType));
            if (!String.IsNullOrEmpty(status))
                _conditions.Add(Condition("Eq", "Status", "Choice", status));

            // CAML's And takes two conditions, so a third one wraps the first pair.
            string _strQuery = _conditions.Count == 0 ? "" : "<Where>" + _conditions.Aggregate((a, b) => "<And>" + a + b + "</And>") + "</Where>";
            // An empty query string sets no Where clause, so the list is not filtered.
            SPList _oList = _retrieveRepository.GetListVacancies(_url, _listName);
            _view.Vacancies = _retrieveRepository.GetListItemByQuery(_oList, _strQuery).GetDataTable();
        }

        public void GetVacancyById(int id)
        {
            // Errors from the repository, such as an id with no item, propagate to the caller; the
            // view is then left unchanged.
            _view.Vacancy = VacancyUltility.ConvertSPListItemToVacancy(_retrieveRepository.GetVacanciesById(_url, _listName, id));
        }

        /// <summary>
        /// Pushes whether the current user may edit the list's items.
        /// </summary>
        public void CheckPermission()
        {
            _view.Permission = _retrieveRepository.GetListVacancies(_url, _listName).DoesUserHavePermissions(SPBasePermissions.EditListItems);
        }

        private static string Condition(string operation, string field, string type, string value)
        {
            // Escaping keeps characters such as & or < in a value from breaking the CAML; for
            // example, "R&D" becomes "R&amp;D".
            return String.Format("<{0}><FieldRef Name='{1}' /><Value Type='{2}'>{3}</Value></{0}>", operation, field, type, SecurityElement.Escape(value));
        }
    }
}
