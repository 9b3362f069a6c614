/*
 * Integration tests for the contribute repository, run against the seeded test list. Each edit or
 * insert goes through ContributeVacancyRepository and is then read back to compare the job title,
 * by ID through RetrieveVacancyRepository or by a newest-first query. The null-vacancy tests
 * expect a plain Exception. Both repositories are created once for the fixture, and the list with
 * its three items comes from the inherited TestVacancyBase setup.
 */
using System;
using System.Linq;
using DORDATIA.OpenVacancyWebPart.Model;
using Microsoft.SharePoint;
using NUnit.Framework;

namespace TestWebPart
{
    [TestFixture]
    class ContributerepositoryTest : TestVacancyBase
    {
        RetrieveVacancyRepository _retrieve;
        ContributeVacancyRepository _contribute;

        [TestFixtureSetUp]
        public void Setup()
        {
            _retrieve = new RetrieveVacancyRepository();
            _contribute = new ContributeVacancyRepository();
        }

        [Test]
        public void EditVacancy_Successful()
        {
            // Fresher1 hands back the shared seeded object itself, so this title change stays on
            // it for the later tests of this fixture.
            Vacancy _vacancy = Fresher1;
            _vacancy.JobTitle = "T.User Update";
            
            _contribute.EditVacancy(Url, ListTestName, _vacancy);

            // Reads item 1 back and maps it to a Vacancy before comparing; item 1 is the first
            // item seeded into the fresh list.
            Vacancy result = VacancyUltility.ConvertSPListItemToVacancy(_retrieve.GetVacanciesById(Url, ListTestName, 1));

            Assert.AreEqual(_vacancy.JobTitle, result.JobTitle);
        }

        /// <summary>
        /// NUnit matches the exact type here, so the test passes only when a null vacancy makes
        /// EditVacancy throw System.Exception itself.
        /// </summary>
        [Test]
        [ExpectedException(typeof(Exception))]
        public void EditVacancy_Exception()
        {
            Vacancy _vacancy = null;

            _contribute.EditVacancy(Url, ListTestName, _vacancy);

        }
        
        [Test]
        public void InsertVacancy_Successful()
        {
            Vacancy _vacancy = Fresher1;
            _vacancy.JobTitle = "TU insert new 1";

            _contribute.AddNewVacancy(Url, ListTestName, _vacancy);


            // Opens its own site and web to read the newest item, and disposes them after.
            using (SPSite _oSPSite = new SPSite(Url))
            using (SPWeb _oSPWeb = _oSPSite.OpenWeb())
            {
                SPList _oList = _oSPWeb.Lists[ListTestName];

                SPQuery query = new SPQuery();
                query.RowLimit = 1;
                // Newest first with a row limit of one returns only the highest ID, which is the
                // item just inserted.
                query.Query = "<OrderBy><FieldRef Name='ID' Ascending='FALSE' /></OrderBy>";

                SPListItem item = _oList.GetItems(query).Cast<SPListItem>().FirstOrDefault();
                Vacancy result = VacancyUltility.ConvertSPListItemToVacancy(item);

                Assert.AreEqual(_vacancy.JobTitle, result.JobTitle);
            }

             
        }

        [Test]
        [ExpectedException(typeof(Exception))]
        public void InsertVacancy_Unsuccessful()
        {
            Vacancy _vacancy = null;

            _contribute.AddNewVacancy(Url, ListTestName, _vacancy);

        }
    }
}
