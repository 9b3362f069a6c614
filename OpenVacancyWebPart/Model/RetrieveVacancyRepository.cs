using System;
using Microsoft.SharePoint;

namespace DORDATIA.OpenVacancyWebPart.Model
{
    public class RetrieveVacancyRepository
    {
        /// <summary>
        /// Gives the list by title; a missing list raises Exception. The site and web stay open,
        /// because the list is handed back to the caller.
        /// </summary>
        public SPList GetListVacancies(string url, string listName)
        {
            try
            {
                SPSite _oSPSite = new SPSite(url);
                return _oSPSite.OpenWeb().Lists[listName];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs the CAML query on the list; a query that can't be run raises ArgumentNullException.
        /// </summary>
        public SPListItemCollection GetListItemByQuery(SPList _oList, string _strQuery)
        {
            try
            {
                SPQuery _oQuery = new SPQuery();
                _oQuery.Query = _strQuery;
                return _oList.GetItems(_oQuery);
            }
            catch (Exception ex)
            {
                throw new ArgumentNullException(ex.Message, ex);
            }
        }

        public SPListItem GetVacanciesById(string url, string listName, int id)
        {
            try
            {
                return GetListVacancies(url, listName).GetItemById(id);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
    }
}
