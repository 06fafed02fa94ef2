/*
 * Requests the user's PBX extensions with a type filter, optional paging through StartRecord and
 * EndRecord, a search field and search text, and a sort field and direction. ToString prints all
 * eight of these values after the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqUserGetPbxExtension : ReqBaseV11
	{
		public PbxExtensionFilter ExtensionTypeFilter { get; set; }

		public bool Paginate { get; set; }

		public int StartRecord { get; set; }

		public int EndRecord { get; set; }

		public PbxAccountExtensionSearchField SearchField { get; set; }

		public string SearchText { get; set; }

		public PbxAccountExtensionSortField SortField { get; set; }

		public bool SortAsc { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", ExtensionTypeFilter: " + ExtensionTypeFilter + ", Paginate: " + Paginate.ToString() + ", StartRecord: " + StartRecord + ", EndRecord: " + EndRecord + ", SearchField: " + SearchField.ToString() + ", SearchText: " + SearchText + ", SortField: " + SortField.ToString() + ", SortAsc: " + SortAsc.ToString();
		}
	}
}
