/*
 * Checks and requests Android runtime permissions for contacts, phone calls, calendar and external
 * storage through the support library's ContextCompat and ActivityCompat. When something is
 * missing, the void check methods go straight on to the matching Request method. The Boolean ones
 * only report and leave the request to the caller. Requests are asynchronous: the system shows its
 * prompt and later delivers the outcome to the given activity's permission result callback, tagged
 * with one of the request codes below.
 */
using System;
using Android;
using Android.OS;
using Android.App;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Content.PM;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class AndroidPermission
    {
        /// <summary>
        /// Request codes passed to RequestPermissions. Each request type has its own value so the
        /// activity's result callback can tell which request is being answered.
        /// </summary>
        private static readonly int REQUEST_CALLPHONE = 1;
        private static readonly int REQUEST_READCONTACT = 2;
        private static readonly int REQUEST_READEVENT = 3;
        private static readonly int REQUEST_ALLPERMISSION = 4;
        private static readonly int REQUEST_STORAGE = 5;

        /// <summary>
        /// Six permissions asked for together by RequestAllPermission; the user may grant some and
        /// deny others.
        /// </summary>
        static string[] PERMISSIONS_ALL =
       {
            Manifest.Permission.ReadContacts,
            Manifest.Permission.CallPhone,
            Manifest.Permission.ReadCalendar,
            Manifest.Permission.WriteCalendar,
            Manifest.Permission.ReadExternalStorage,
            Manifest.Permission.WriteExternalStorage,
        };

        //Device OS Check For Marshmallow  also known as API 23 
        public static Boolean IsMarshmallowOrAbove()
        {
            // Runtime permission prompts exist from API 23 on; below that, permissions listed in
            // the manifest are granted at install time.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            { return true; }
            return false;
        }

        //CheckAll Permission
        public static void CheckAllPermission(Activity context)
        {
            // On older devices nothing is checked or requested. If any of the five permissions
            // checked here is not granted, the whole six-entry set is requested in one call.
            if (IsMarshmallowOrAbove())
            {
                if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadContacts) != Permission.Granted ||
                    ContextCompat.CheckSelfPermission(context, Manifest.Permission.CallPhone) != Permission.Granted ||
                    ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadCalendar) != Permission.Granted ||
                     ContextCompat.CheckSelfPermission(context, Manifest.Permission.WriteExternalStorage) != Permission.Granted||
                     ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadExternalStorage) != Permission.Granted
                    )
                { RequestAllPermission(context); }
            }
        }

        //Request For All Permission 
        public static void RequestAllPermission(Activity context)
        {
            ActivityCompat.RequestPermissions(context, PERMISSIONS_ALL, REQUEST_ALLPERMISSION);
        }

        //Check READ_CONTACTS Permission with RunTime

        public static void CheckReadContactPermission(Activity context)
        {
            // The && short-circuits, so on devices below API 23 CheckSelfPermission is never
            // called here.
            if (IsMarshmallowOrAbove() && (ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadContacts) != Permission.Granted))
            {
                RequestReadContactPermission(context);
            }
        }

        // Request Permission to Read Contact
        public static void RequestReadContactPermission(Activity context)
        {
            if (ActivityCompat.ShouldShowRequestPermissionRationale(context, Manifest.Permission.ReadContacts))
            {
                ActivityCompat.RequestPermissions(context, new String[] { Manifest.Permission.ReadContacts }, REQUEST_READCONTACT);
            }
            else
            {
                ActivityCompat.RequestPermissions(context, new String[] { Manifest.Permission.ReadContacts }, REQUEST_READCONTACT);
            }
        }


        //Check CallPhone Permission with RunTime
        public static Boolean CheckCallingPermission(Activity context)
        {
            // Returns true only when CALL_PHONE is granted. It requests nothing, so on false the
            // caller must invoke RequestCallPhonePermission.
            if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.CallPhone) != Permission.Granted)
            {
                return false;
            }
            return true;
        }
        // Request Permission to Call Phone
        public static void RequestCallPhonePermission(Activity context)
        {

            if (ActivityCompat.ShouldShowRequestPermissionRationale(context, Manifest.Permission.CallPhone))
            {
                ActivityCompat.RequestPermissions(context, new String[] { Manifest.Permission.CallPhone }, REQUEST_CALLPHONE);
            }
            else
            {
                ActivityCompat.RequestPermissions(context, new String[] { Manifest.Permission.CallPhone }, REQUEST_CALLPHONE);
            }
        }

        //Check Calendra Read Permission
        public static void CheckReadCalendraPermission(Activity context)
        {
            // A missing READ_CALENDAR grant leads to one request for both read and write calendar
            // access under REQUEST_READEVENT.
            if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadCalendar) != Permission.Granted)
            {
                RequestCalendraPermission(context);
            }
        }
        //Request Permission to Read Calendar
        public static void RequestCalendraPermission(Activity context)
        {
            if (ActivityCompat.ShouldShowRequestPermissionRationale(context, Manifest.Permission.ReadCalendar))
            {
                ActivityCompat.RequestPermissions(context, new String[] { Manifest.Permission.ReadCalendar, Manifest.Permission.WriteCalendar }, REQUEST_READEVENT);
            }
            else
            {
                ActivityCompat.RequestPermissions(context, new String[] { Manifest.Permission.ReadCalendar, Manifest.Permission.WriteCalendar }, REQUEST_READEVENT);
            }
        }

        //Check Storage Permission
        public static Boolean CheckStoragePermission(Activity context)
        {
            // True needs both read and write storage granted; one missing grant is enough for
            // false.
            if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadExternalStorage) != Permission.Granted ||
                ContextCompat.CheckSelfPermission(context, Manifest.Permission.WriteExternalStorage) != Permission.Granted)
              {
                return false;
            }
            return true;
        }
        //Request Permission to Read and Write Storage
        public static void RequestStoragePermission(Activity context)
        {

            // Asks for read and write external storage together under REQUEST_STORAGE. The outcome
            // arrives later in the activity's result callback, not as a return value.
            ActivityCompat.RequestPermissions(context, new String[] { Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage }, REQUEST_STORAGE);

        }
    }
}
