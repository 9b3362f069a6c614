/*
 * Writes a Vacancy into the SharePoint jobs list, either as a new item or over an existing one.
 * Both public methods give SaveVacancy a delegate that picks the item from the opened list, so the
 * field copying and the Update call are shared by add and edit.
 */
using System;
using Microsoft.SharePoint;

namespace DORDATIA.OpenVacancyWebPart.Model
{
    public class ContributeVacancyRepository
    {
        public void AddNewVacancy(string url, string listName, Vacancy _vacancy)
        {
            // The vacancy's ID is not read on this path; the list gives the new item its id when
            // Update saves it.
            SaveVacancy(url, listName, _oList => _oList.AddItem(), _vacancy);
        }

        /// <summary>
        /// Writes the vacancy into the item whose id is vacancy.ID.
        /// </summary>
        public void EditVacancy(string url, string listName, Vacancy _vacancy)
        {
            // The delegate reads _vacancy.ID only when SaveVacancy calls it, after the list is
            // opened; an id that is not in the list fails there and comes back as Exception.
            SaveVacancy(url, listName, _oList => _oList.GetItemById(_vacancy.ID), _vacancy);
        }

        /// <summary>
        /// Writes the fields into the item that getItem gives; any failure raises Exception.
        /// </summary>
        private void SaveVacancy(string url, string listName, Func<SPList, SPListItem> getItem, Vacancy _vacancy)
        {
            try
            {
                using (SPSite _oSPSite = new SPSite(url))
                {
                    using (SPWeb _oSPWeb = _oSPSite.OpenWeb())
                    {
                        // Only the thirteen fields below are written; ID and CreatedDay are left
                        // to the list.
                        SPListItem _oItem = getItem(_oSPWeb.Lists[listName]);
                        _oItem["JobTitle"] = _vacancy.JobTitle;
                        _oItem["ShortDescription"] = _vacancy.ShortDescription;
                        _oItem["LongDescription"] = _vacancy.LongDescription;
                        _oItem["ReferralBonus"] = _vacancy.ReferralBonus;
                        _oItem["HRContact"] = _vacancy.HRContact;
                        _oItem["Experience"] = _vacancy.Experience;
                        _oItem["VacancyType"] = _vacancy.VacancyType;
                        _oItem["NumberOfVacancy"] = _vacancy.NumberOfVacancy;
                        _oItem["KeySkills"] = _vacancy.KeySkills;
                        _oItem["Salary"] = _vacancy.Salary;
                        _oItem["Qualification"] = _vacancy.Qualification;
                        _oItem["JobDetails"] = _vacancy.JobDetails;
                        _oItem["Status"] = _vacancy.Status;
                        _oItem.Update();
                    }
                }
            }
            catch (Exception ex)
            {
                // The new exception keeps the inner message, and that message is the text the web
                // part shows to the user.
                throw new Exception(ex.Message, ex);
            }
        }
    }
}
