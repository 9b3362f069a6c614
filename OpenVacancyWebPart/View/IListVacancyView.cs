using System.Data;
using DORDATIA.OpenVacancyWebPart.Model;

namespace DORDATIA.OpenVacancyWebPart.View
{
    /// <summary>
    /// What RetrieveVacancyPresenter pushes to the page: the found vacancies, one opened vacancy,
    /// and whether the user may edit the list.
    /// </summary>
    public interface IListVacancyView
    {
        DataTable Vacancies { set; }
        Vacancy Vacancy { set; }
        bool Permission { set; }
    }
}
