using System;
using System.Linq;
using DORDATIA.OpenVacancyWebPart.Model;
using DORDATIA.OpenVacancyWebPart.Presenter;
using DORDATIA.OpenVacancyWebPart.View;
using NUnit.Framework;
using  System.Data;

namespace TestWebPart
{
    /// <summary>
    /// Acts as both the test fixture and the view passed to the presenter. The presenter returns
    /// results through the Vacancies setter, which the assertions then read.
    /// </summary>
    [TestFixture]
    public class RetrievePresenterTest : TestVacancyBase,IListVacancyView
    {
        private DataTable _vacancies;

        public DataTable Vacancies
        {
            set { _vacancies = value; }
        }

        public DORDATIA.OpenVacancyWebPart.Model.Vacancy Vacancy
        {
            // Single vacancies and permission flags pushed by the presenter are ignored, because
            // these tests only check list results.
            set { }
        }

        RetrieveVacancyPresenter presenter;

        public RetrieveVacancyPresenter CreateInstance()
        {
            return new RetrieveVacancyPresenter(this, Url, ListTestName);
        }

        [TestFixtureSetUp]
        public void Setup()
        {
            presenter = CreateInstance();

        }

        [Test]
        public void SearchVacancies_Successfull()
        {
            // "Fresher" matches all three titles. Full Time and Open together narrow the result to
            // item 1 alone.
            presenter.SearchVacancy("Fresher", "Full Time", "Open");
            Assert.AreEqual(1, _vacancies.Rows.Count, "Search Function retrieves wrong");
            Assert.AreEqual(Fresher1.JobTitle, _vacancies.Rows[0]["JobTitle"].ToString(), "Search Function retrieves wrong value");
        }

        #region IListVacancyView Members


        public bool Permission
        {
            set { }
        }

        #endregion
    }
}
