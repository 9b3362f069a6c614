/*
 * Integration tests for RetrieveVacancyRepository against the seeded test list, covering list
 * lookup by title, CAML queries and item lookup by ID. Each success case checks a value or count
 * that follows from TestVacancyBase's three items. Each failure case passes only when the
 * repository throws the stated exception type.
 */
using System;
using System.Linq;
using DORDATIA.OpenVacancyWebPart.Model;
using Microsoft.SharePoint;
using NUnit.Framework;

namespace TestWebPart
{
    [TestFixture]
    public class RetrieveRepositoryTest : TestVacancyBase
    {
        RetrieveVacancyRepository _retrieveRepository;

        RetrieveVacancyRepository CreateVacancyInterface()
        {
            return new RetrieveVacancyRepository();
        }

        [TestFixtureSetUp]
        public void Setup()
        {
            _retrieveRepository = CreateVacancyInterface();
        }

        [Test]
        public void GetListVacancies_Successfull()
        {
            SPList _oList = _retrieveRepository.GetListVacancies(Url, ListTestName);

            Assert.AreEqual(ListTestName, _oList.Title, "");
        }

        /// <summary>
        /// A list title that does not exist on the site must make GetListVacancies throw exactly
        /// System.Exception.
        /// </summary>
        [Test]
        [ExpectedException(typeof(Exception))]
        public void GetListVacancies_UnSuccessfull()
        {
            SPList _oList = _retrieveRepository.GetListVacancies(Url, "asdsad");
        }

        [Test]
        public void GetListItemByQuery_Successfull()
        {
            SPList _oList = _retrieveRepository.GetListVacancies(Url, ListTestName);
            // Items 1 and 3 are seeded as Open and item 2 as Closed, so two matches are expected.
            string _strQuery = "<Where><Eq><FieldRef Name='Status' /><Value Type='Choice'>Open</Value></Eq></Where>";

            SPListItemCollection _oItemsCollection = _retrieveRepository.GetListItemByQuery(_oList, _strQuery);
            Assert.AreEqual(2, _oItemsCollection.Count, "");

        }

        /// <summary>
        /// Passes only if GetListItemByQuery reports this query text, whose ValueAAAA element is
        /// closed by a Value tag, as an ArgumentNullException.
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void GetListItemByQuery_UnSuccessfull()
        {
            SPList _oList = _retrieveRepository.GetListVacancies(Url, ListTestName);
            string _strQuery = "<Where><Eq><FieldRef Name='Status' /><ValueAAAA Type='Choice'>Open</Value></Eq></Where><OrderBy><FieldRef Name='Created' Ascending='False' /></OrderBy>";

            SPListItemCollection _oItemsCollection = _retrieveRepository.GetListItemByQuery(_oList, _strQuery);
        }

        [Test]
        public void GetVacancyByID_Successfull()
        {
            SPListItem _oVacancyItem = _retrieveRepository.GetVacanciesById(Url, ListTestName, 1);
            Assert.AreEqual(Fresher1.JobTitle, _oVacancyItem["JobTitle"], "Difference");
        }

        /// <summary>
        /// Only IDs 1 to 3 are seeded, so ID 500 has no item and the lookup must throw exactly
        /// System.Exception.
        /// </summary>
        [Test]
        [ExpectedException(typeof(Exception))]
        public void GetVacancyByID_UnSuccessfull()
        {
            SPListItem _oVacancyItem = _retrieveRepository.GetVacanciesById(Url, ListTestName, 500);
        }
    }
}
