/*
 * Holds one jobs list item as plain properties, which VacancyUltility fills from an item and
 * ContributeVacancyRepository writes back; the web part fills and reads them by name.
 */
using System;

namespace DORDATIA.OpenVacancyWebPart.Model
{
    /// <summary>
    /// One opening of the jobs list.
    /// </summary>
    public class Vacancy
    {
        public int ID { get; set; }
        public string JobTitle { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string VacancyType { get; set; }
        public string HRContact { get; set; }
        public string Status { get; set; }
        public DateTime CreatedDay { get; set; }
        public string Experience { get; set; }
        public string JobDetails { get; set; }
        public string KeySkills { get; set; }
        public string NumberOfVacancy { get; set; }
        public string Qualification { get; set; }
        /// <summary>
        /// The form converts its text to int here, so an empty box makes a save fail.
        /// </summary>
        public int ReferralBonus { get; set; }
        public string Salary { get; set; }
    }
}
