/*
 * List adapter that shows each conference contact group as a checkbox labelled with its name and
 * member count, for example "Sales (3)". Ticking a row adds that group to the caller's
 * selectedGroup list and unticking removes it, so the caller reads the selection straight from
 * that list. Recycled rows get their Tag set to the current position on every bind. Because of
 * that, the single click handler, attached only when a row is first inflated, acts on the group
 * the row now shows.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    using global::Android.App;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Runtime;
    using global::Android.Views;
    using global::Android.Widget;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    public class GroupDialOutAdapter : BaseAdapter<ConferenceContactGroup>
    {
        /// <summary>
        /// Both lists are the caller's own instances, not copies; selectedGroup is changed in place
        /// by clicks.
        /// </summary>
        List<ConferenceContactGroup> conferenceGroup;
        List<ConferenceContactGroup> selectedGroup;
        Activity context;

        public GroupDialOutAdapter(Activity context, List<ConferenceContactGroup> conferenceGroup, List<ConferenceContactGroup> selectedGroup)
        {
            this.context = context;
            this.conferenceGroup = conferenceGroup;
            this.selectedGroup = selectedGroup;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override ConferenceContactGroup this[int position]
        {
            get
            {
                return conferenceGroup[position];
            }
        }

        public override int Count
        {
            get
            {
                return conferenceGroup.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ConferenceContactGroup group = conferenceGroup[position];
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.GroupDetailDailContactRow, null);
                CheckBox chkCheck = view.FindViewById<CheckBox>(Resource.Id.GroupDialContact_Checkbox);
                CustomisePropertyOfControl.SetCustomiseNormalFont(chkCheck);
                chkCheck.Text = group.Name + " ("+group.Contacts.Count + ")";
                // Contains uses the group type's equality, so groups already in selectedGroup are
                // shown as checked.
                chkCheck.Checked = selectedGroup.Contains(group);
                chkCheck.Tag = position;
                // The handler reads Tag at click time instead of the position captured here,
                // because this view may later be rebound to another position.
                chkCheck.Click += delegate
                {
                    var conferenceCont = conferenceGroup[(int)chkCheck.Tag];
                    if (selectedGroup.Contains(conferenceCont))
                        selectedGroup.Remove(conferenceCont);
                    else
                        selectedGroup.Add(conferenceCont);
                };
            }
            else
            {
                CheckBox chkCheck = view.FindViewById<CheckBox>(Resource.Id.GroupDialContact_Checkbox);
                CustomisePropertyOfControl.SetCustomiseNormalFont(chkCheck);
                chkCheck.Text = group.Name+ " (" + group.Contacts.Count + ")";
                chkCheck.Checked = selectedGroup.Contains(group);
                chkCheck.Tag = position;
            }
            return view;

        }
    }
}
