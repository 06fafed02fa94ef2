using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Function is public i.e. authorization free and does not need an LoginCode or LoginName of Registration
    /// Function could be used by any user/client to get a list of all active conferences world-wide
    /// based on paging, sorting, and filtering attributed passed
    /// 1. Paginate and 1.1 StartRecord -> EndRecord    [ if paginate is set to be false then no result is returned when name list is null ]
    /// 2. SearchField and 2.1 SearchText               [ if both are set to be null then not selection has been made  ]
    /// 3. SortField and 3.1 SortAsc                    [ if both are set to be null then not selection has been made  ]
    /// 4. WhereField and 4.1 SearchText                [ if both are set to be null then not selection has been made  ]
    /// 
    /// Use with valid credentials
    /// sample code
    /// var Request = new ReqConfGetSnapshot();
    /// Request.UserId = _userId;
    /// Request.PasswordMd5 = valid_md5;
    /// base.LoginCode =  _loginCode;
    /// base.ClientApiKey = _clientApiKey;
    /// Request.Paginate = true;
    /// Request.StartRecord = 10;
    /// Request.EndRecord = 15;
    /// Request.SearchField = ConferenceSearchField.ConferenceConferenceName;
    /// Request.SearchText = searchname;
    /// Request.SortField = ConferenceResultSortBy.ConferenceAccount;
    /// Request.SortAsc = true;
    /// 01. If AccountIds = null then no conferences are shown.
    /// 02. This function accepts the list of accounts for which the conferences could be searched [why this, because sometimes a particular user by OEM marketing model sees such a world wire view of the conferenes]
    /// 03. Additionally if Pagination = false and SearchField, SearchText, SortField, SortAsc are null then no conferences are shown.
    /// 05. If SortField is asssigned and SortAsc is null then SortAsc is given a default value based on ConferenceResultSortBy type passed. Same as in Sql server queries.
    /// </summary>
    [Serializable]
    public class ReqConfGetSnapshot
    {
        /// <summary>
        /// Login code of the moderator who is registering to this conference. It is mandatory
        /// </summary>
        public string LoginCode { get; set; }

        /// <summary>
        /// Password in MD5 format associated with this login code
        /// </summary>
        public string PasswordMD5 { get; set; }

        /// <summary>
        /// Gets or sets the account ids.
        /// </summary>
        /// <value>
        /// The account ids.
        /// </value>
        public List<string> AccountIds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to paginate.
        /// </summary>
        /// <value>
        ///   <c>true</c> if paginate; otherwise, <c>false</c>.
        /// </value>
        public bool Paginate { get; set; }

        /// <summary>
        /// Opening record id starting with 1
        /// </summary>
        public int StartRecord { get; set; }

        /// <summary>
        /// Ending record id ending with any number from 1-> to conference max
        /// </summary>
        public int EndRecord { get; set; }

        /// <summary>
        /// Gets or sets the search field.
        /// </summary>
        /// <value>
        /// The search field.
        /// </value>
        public ConferenceSearchField SearchField { get; set; }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>
        /// The search text.
        /// </value>
        public string SearchText { get; set; }

        /// <summary>
        /// Gets or sets the sort field.
        /// </summary>
        /// <value>
        /// The sort field.
        /// </value>
        public ConferenceResultSortBy SortField { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [sort asc].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sort asc]; otherwise, <c>false</c>.
        /// </value>
        public bool SortAsc { get; set; }
        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; UserId = Y; LoginCode = Z; and so on
        /// </summary>
        public override string ToString()
        {
            // This class has no base of its own, so base.ToString gives the type name. A null
            // AccountIds prints "null" while an empty list prints nothing, which keeps the two
            // cases apart. Enums print by member name. PasswordMD5 is left out.
            return base.ToString()
                + ", LoginCode: " + this.LoginCode
                + ", AccountIds: " + (this.AccountIds == null ? "null" : String.Join(",", this.AccountIds))
                + ", Paginate: " + this.Paginate
                + ", StartRecord: " + this.StartRecord
                + ", EndRecord: " + this.EndRecord
                + ", SearchField: " + this.SearchField.ToString()
                + ", SearchText: " + this.SearchText
                + ", SortField: " + this.SortField.ToString()
                + ", SortAsc: " + this.SortAsc;
        }        
    }
}
