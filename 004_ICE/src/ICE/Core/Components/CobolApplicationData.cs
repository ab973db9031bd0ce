/*
 * Holds a fixed table of two-letter application keys with display names, plus an Admin entry, and
 * exposes it as key/value pairs through ICobolApplicationData. AppMenuReader.GetAppNamesForUser
 * returns these pairs when no user name is given.
 */
using Ice.Core.Interfaces;
using System.Collections.Generic;


namespace Ice.Core.Components
{
    public class CobolApplicationData : ICobolApplicationData
    {
        /// <summary>
        /// Keys must be unique; a repeated key in this initializer would make construction throw
        /// ArgumentException.
        /// </summary>
        private readonly IDictionary<string, string> _allApplications = new Dictionary<string, string>
                {
                    {"AC", "Call Center"},
                    {"AP", "Accounts Payable"},
                    {"AR", "Accounts Receivable"},
                    {"AS", "Assessor"},
                    {"AU", "Auditor"},
                    {"BL", "Business License"},
                    {"BP", "Building Projects"},
                    {"CH", "Check Reconciliation"},
                    {"CL", "Cash Collections"},
                    {"CM", "Cemetery Records"},
                    {"CP", "Centralized Purchasing"},
                    {"CT", "Criminal Court"},
                    {"CV", "Civil Court"},
                    {"FA", "Fixed Assets"},
                    {"GL", "General Ledger"},
                    {"HR", "Human Resources"},
                    {"IN", "Inventory"},
                    {"PA", "Project Accounting"},
                    {"PO", "Purchase Orders"},
                    {"PY", "Payroll"},
                    {"SA", "Special Assessments"},
                    {"ST", "Sales Tax"},
                    {"TE", "Time Entry"},
                    {"TR", "Treasurer"},
                    {"TX", "Property Tax"},
                    {"US", "Utility Billing"},
                    {"WO", "Work Orders"},
                    {"Admin", "Administration"}
                };

        /// <summary>
        /// Returns the dictionary instance itself, typed as a sequence of pairs, so every call
        /// yields the same table.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> AllApplications
        {
            get
            {
                return _allApplications;
            }
        }
    }
}
