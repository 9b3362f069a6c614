/*
 * Provides the shared fixture for the vacancy tests. Before a derived fixture runs, it creates a
 * list from the site's Jobs template and fills it with three items; afterwards it deletes that
 * list. For each item it also builds a matching Vacancy from the same values and keeps it as
 * Fresher1, Fresher2 or Fresher3, so tests can compare what the code under test returns with what
 * was stored. Every derived fixture repeats this setup and teardown on its own, using the same
 * site URL and list title.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using NUnit.Framework;

namespace TestWebPart
{
    [TestFixture]
    public class TestVacancyBase
    {
        /// <summary>
        /// Site that every fixture opens; all tests need it to reach a running SharePoint site.
        /// </summary>
        public string Url = "http://sharepoint.example/sites/project";
        private string _listName = "JobTest";
       
        private DORDATIA.OpenVacancyWebPart.Model.Vacancy _fresher1;
        private DORDATIA.OpenVacancyWebPart.Model.Vacancy _fresher2;
        private DORDATIA.OpenVacancyWebPart.Model.Vacancy _fresher3;
        public string ListTestName
        {
            get { return _listName; }
        }

        /// <summary>
        /// Returns the stored object itself, not a copy, so a test that changes it changes it for
        /// later tests in the same fixture.
        /// </summary>
        public DORDATIA.OpenVacancyWebPart.Model.Vacancy Fresher1
        {
            get { return _fresher1; }
            
        }

        public DORDATIA.OpenVacancyWebPart.Model.Vacancy Fresher2
        {
            get { return _fresher2; }
            
        }

        public DORDATIA.OpenVacancyWebPart.Model.Vacancy Fresher3
        {
            get { return _fresher3; }

        }

        [TestFixtureSetUp]
        public void Init()
        {
            CreateList();
        }

        [TestFixtureTearDown]
        public void Finish()
        {
            DeleteList();
        }

        public void CreateList()
        {

            // Site and web are disposed when setup ends; only the list and its items remain.
            using (SPSite _oSPSite = new SPSite(Url))
            {
                using (SPWeb _oSPWeb = _oSPSite.OpenWeb())
                {
                    SPListTemplate _oListTemplate = _oSPWeb.ListTemplates["Jobs"];
                    _oSPWeb.Lists.Add(_listName, "Jobs List Test", _oListTemplate);
                    // The list is looked up again by title to get a handle for adding items.
                    SPList _oList = _oSPWeb.Lists[_listName];
                    
                    // A new list numbers its items from 1, so the loop index i is also the item ID
                    // stored in each expected Vacancy; tests rely on IDs 1 to 3.
                    for (int i = 1; i <= 3; i++)
                    {
                        
                        string _strJobTitle = "Fresher " + i;
                        string _strShortDescription = "Fresher Short Description " + i;
                        string _strStringLongDescription = "Fresher Long Description " + i;
                        // Bonuses come out as 301, 302 and 303.
                        int _iReferralBonus = 300 + i;
                        string _strHRContact = "Test Contact";
                        string _strExperience = "Experience " + i;

                        string _strVacancyType = "";
                        string _strStatus = "";

                        // Item 1 is Full Time and Open, item 2 Full Time and Closed, item 3 Part
                        // Time and Open: two are Open, two are Full Time, and only item 1 is both.
                        switch (i)
                        {
                            case 1:
                                _strVacancyType = "Full Time";
                                _strStatus = "Open";
                                break;
                            case 2:
                                _strVacancyType = "Full Time";
                                _strStatus = "Closed";
                                break;
                            case 3:
                                _strVacancyType = "Part Time";
                                _strStatus = "Open";
                                break;
                        }

                        string _strNumberOf = "1-3";
                        string _strKeyskills = "Key skill " + i;
                        string _strSalary = "Salary " + i;
                        string _strQualification = "Qualification " + i;
                        string _strJobDetail = "Job Detail " + i;
                        // The created text varies with i, and the same string is parsed again by
                        // Convert.ToDateTime for the expected value, so both sides start from one
                        // text form.
                        string _strDateTime = "03/" + (1 + i) + "/2013";

                        SPListItem _oItem = _oList.AddItem();
                        _oItem["JobTitle"] = _strJobTitle;
                        _oItem["ShortDescription"] = _strShortDescription;
                        _oItem["LongDescription"] = _strStringLongDescription;
                        _oItem["ReferralBonus"] = _iReferralBonus;
                        _oItem["HRContact"] = _strHRContact;
                        _oItem["Experience"] = _strExperience;
                        _oItem["VacancyType"] = _strVacancyType;
                        _oItem["NumberOfVacancy"] = _strNumberOf;
                        _oItem["KeySkills"] = _strKeyskills;
                        _oItem["Salary"] = _strSalary;
                        _oItem["Qualification"] = _strQualification;
                        _oItem["JobDetails"] = _strJobDetail;
                        _oItem["Status"] = _strStatus;
                        // Created is set explicitly so the stored item carries the created day
                        // that the expected Vacancy holds.
                        _oItem["Created"] = _strDateTime;
                        // Update writes the item to the list; without it the tests would find no
                        // items.
                        _oItem.Update();

                        DORDATIA.OpenVacancyWebPart.Model.Vacancy _vacancy = new DORDATIA.OpenVacancyWebPart.Model.Vacancy()
                        {
                            ID = i,
                            JobTitle = _strJobTitle,
                            ShortDescription = _strShortDescription,
                            LongDescription = _strStringLongDescription,
                            VacancyType = _strVacancyType,
                            HRContact = _strHRContact,
                            Status = _strStatus,
                            CreatedDay = Convert.ToDateTime(_strDateTime),
                            Experience = _strExperience,
                            JobDetails = _strJobDetail,
                            KeySkills = _strKeyskills,
                            NumberOfVacancy = _strNumberOf,
                            Qualification = _strQualification,
                            ReferralBonus = _iReferralBonus,
                            Salary = _strSalary
                        };

                        // Keeps the expected copy for item i in its matching field.
                        switch (i)
                        {
                            case 1:
                                _fresher1 = _vacancy;
                                break;

                            case 2:
                                _fresher2 = _vacancy;
                                break;

                            case 3:
                                _fresher3 = _vacancy;
                                break;
                        }
                    }
                    
                }
            }

        }

        /// <summary>
        /// Finds the list by title and deletes it by its ID, so the next fixture can create it anew
        /// under the same title.
        /// </summary>
        public void DeleteList()
        {
            using (SPSite _oSPSite = new SPSite(Url))
            {
                using (SPWeb _oSPWeb = _oSPSite.OpenWeb())
                {
                    SPList oList = _oSPWeb.Lists[_listName];
                    _oSPWeb.Lists.Delete(oList.ID);
                }
            }
        }


    }
}
