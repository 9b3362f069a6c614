/*
 * Turns a SharePoint list item into a Vacancy by reading each field by name through Convert, the
 * reverse of what ContributeVacancyRepository writes.
 */
using System;
using Microsoft.SharePoint;

namespace DORDATIA.OpenVacancyWebPart.Model
{
    public static class VacancyUltility
    {
        /// <summary>
        /// Reads a jobs list item under the field names the list is written with.
        /// </summary>
        public static Vacancy ConvertSPListItemToVacancy(SPListItem _oItem)
        {
            // Convert turns a missing field (null) into "" for strings, 0 for ints and
            // DateTime.MinValue for the date, so an item that lacks fields still converts, while a
            // value that is not a number fails. ID and the date come from the list's own ID and
            // Created fields, which the repository never writes.
            return new Vacancy()
            {
                ID = Convert.ToInt32(_oItem["ID"]),
                JobTitle = Convert.ToString(_oItem["JobTitle"]),
                ShortDescription = Convert.ToString(_oItem["ShortDescription"]),
                LongDescription = Convert.ToString(_oItem["LongDescription"]),
                VacancyType = Convert.ToString(_oItem["VacancyType"]),
                HRContact = Convert.ToString(_oItem["HRContact"]),
                Status = Convert.ToString(_oItem["Status"]),
                CreatedDay = Convert.ToDateTime(_oItem["Created"]),
                Experience = Convert.ToString(_oItem["Experience"]),
                JobDetails = Convert.ToString(_oItem["JobDetails"]),
                KeySkills = Convert.ToString(_oItem["KeySkills"]),
                NumberOfVacancy = Convert.ToString(_oItem["NumberOfVacancy"]),
                Qualification = Convert.ToString(_oItem["Qualification"]),
                ReferralBonus = Convert.ToInt32(_oItem["ReferralBonus"]),
                Salary = Convert.ToString(_oItem["Salary"])
            };
        }
    }
}
