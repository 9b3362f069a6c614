/*
 * Tests the retrieve presenter by letting the fixture act as its own view. The presenter is built
 * with this instance, and whatever it pushes through the Vacancies and Vacancy setters lands in
 * private fields that the assertions then read. Searches and lookups run against the three items
 * seeded by TestVacancyBase, so the expected counts follow from that data.
 */
using System;
using System.Linq;
using DORDATIA.OpenVacancyWebPart.Model;
using DORDATIA.OpenVacancyWebPart.Presenter;
using DORDATIA.OpenVacancyWebPart.View;
using NUnit.Framework;
using  System.Data;

namespace TestWebPart
{
    [TestFixture]
    public class RetrievePresenterTest : TestVacancyBase,IListVacancyView
    {
        private DataTable _vacancies;
        private DORDATIA.OpenVacancyWebPart.Model.Vacancy _vacancy;

        public DataTable Vacancies
        {
            set { _vacancies = value; }
        }

        public DORDATIA.OpenVacancyWebPart.Model.Vacancy Vacancy
        {
            // Records the single vacancy the presenter pushes. Permission flags are ignored.
            set { _vacancy = value; }
        }

        RetrieveVacancyPresenter presenter;

        public RetrieveVacancyPresenter CreateInstance()
        {
            // Passing this as the view routes every result the presenter produces back into the
            // fields above.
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
            // Of the three seeded items only item 1 is both Full Time and Open, so exactly one row
            // with Fresher1's title is expected.
            presenter.SearchVacancy("Fresher", "Full Time", "Open");
            Assert.AreEqual(1, _vacancies.Rows.Count, "Search Function retrieves wrong");
            Assert.AreEqual(Fresher1.JobTitle, _vacancies.Rows[0]["JobTitle"].ToString(), "Search Function retrieves wrong value");
        }

        [Test]
        public void SearchVacancies_EmptyCriteriaListAll_MarkupMatchesNothing()
        {
            presenter.SearchVacancy("", "", "");
            // All three seeded items come back when every criterion is empty.
            Assert.AreEqual(3, _vacancies.Rows.Count, "Empty criteria must not filter");

            // The title is escaped into the CAML, so it is searched for rather than breaking the query.
            presenter.SearchVacancy("<Fresher & '", "", "");
            Assert.AreEqual(0, _vacancies.Rows.Count);
        }

        [Test]
        public void GetVacancyById_PushesVacancy()
        {
            // Item 3 is the part-time open vacancy; its bonus and created day are compared with
            // the values seeded for it.
            presenter.GetVacancyById(3);
            Assert.AreEqual(Fresher3.JobTitle, _vacancy.JobTitle);
            Assert.AreEqual(Fresher3.ReferralBonus, _vacancy.ReferralBonus);
            Assert.AreEqual(Fresher3.CreatedDay, _vacancy.CreatedDay);
        }

        #region IListVacancyView Members


        public bool Permission
        {
            set { }
        }

        #endregion
    }
}
