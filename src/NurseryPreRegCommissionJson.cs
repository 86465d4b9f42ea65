/*
 * Holds one pre-registration commission's designation and its milestone dates, and checks them as
 * a set. GetListError tests the required text and the date order, and returns every broken rule as
 * a French message, so an empty list means no rule failed. Clone returns the result of the
 * CreateDeepCopy extension.
 */
using AmiCommun;
using System;
using System.Collections.Generic;

namespace wPostGet_All
{
    public class NurseryPreRegCommissionJson
    {
        public int id { get; set; }
        public string designation { get; set; }
        public DateTime dateCom { get; set; }
        public DateTime dateBegin { get; set; }
        public DateTime dateEnd { get; set; }
        public DateTime dateMail { get; set; }
        public DateTime dateMailMax { get; set; }
        public DateTime dateDelete { get; set; }
        public NurseryPreRegCommissionJson() { }
        public NurseryPreRegCommissionJson(int id, string designation, DateTime dateCom, DateTime dateBegin, DateTime dateEnd, DateTime dateMail, DateTime dateMailMax, DateTime dateDelete)
        {
            this.id = id;
            this.designation = designation;
            this.dateCom = dateCom;
            this.dateBegin = dateBegin;
            this.dateEnd = dateEnd;
            this.dateMail = dateMail;
            this.dateMailMax = dateMailMax;
            this.dateDelete = dateDelete;
        }
        public NurseryPreRegCommissionJson Clone()
        {
            return this.CreateDeepCopy();
        }
        public List<string> GetListError()
        {
            var errors = new List<string>();
            if (string.IsNullOrEmpty(designation))
                errors.Add("Renseigner la désignation de la commission.");
            // The future-date rule applies only while id is 0, so an existing commission whose
            // date has passed can still be edited without this error.
            if (dateCom < DateTime.Now && id == 0)
                errors.Add("Merci de renseigner une date de commission postérieure à la date actuelle.");
            // Together these checks require dateMail ≤ dateMailMax ≤ dateCom ≤ dateBegin ≤
            // dateEnd. Equal dates pass because each test is strict. Example: mail on day 1, limit
            // on day 5 and commission on day 10 give no error, while a limit on day 12 fails the
            // dateMailMax rule.
            if (dateBegin > dateEnd)
                errors.Add("La date de début des besoins doit être antérieure de la date de fin.");
            if (dateCom > dateBegin)
                errors.Add("La date de la commission doit être antérieure à la date de début des besoins.");
            if (dateMail > dateCom)
                errors.Add("La date d'envoi du mail de confirmation doit être antérieure à la date de la commission.");
            if (dateMailMax > dateCom || dateMailMax < dateMail)
                errors.Add("La date limite de confirmation doit être antérieure à la date de la commission, et postérieure ) la date d'envoi du mail de confirmation.");
            // DateTime.MinValue means no report deadline was set, and the check is skipped. Any
            // set value must fall strictly after dateCom, so the same instant fails.
            if (dateDelete > DateTime.MinValue && dateDelete <= dateCom)
                errors.Add("La date limite de report doit être postérieure à la date de la commission.");
            return errors;
        }
    }
}
