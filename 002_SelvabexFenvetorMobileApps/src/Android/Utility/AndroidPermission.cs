namespace Selvabex.Fenvetor.Mobile.Apps.Android.Utility
{
    using global::Android;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Support.V4.App;
    using global::Android.Support.V4.Content;
    using global::Android.Widget;
    
    /// <summary>
    /// Android permission class
    /// </summary>
    class AndroidPermission
    {
        /// <summary>
        /// CallPhone permission request code
        /// </summary>
        private static readonly int REQUEST_CALLPHONE = 1;

        /// <summary>
        /// Read Contact permission request code
        /// </summary>
        private static readonly int REQUEST_READCONTACT = 2;

        /// <summary>
        /// Read Event/Calendar permission request code
        /// </summary>
        private static readonly int REQUEST_READEVENT = 3;

        /// <summary>
        /// All required permission request code
        /// </summary>
        private static readonly int REQUEST_ALLPERMISSION = 4;

        /// <summary>
        /// Storage Permission request code
        /// </summary>
        private static readonly int REQUEST_STORAGE = 5;

        /// <summary>
        /// Provides required all permission for Application
        /// </summary>
        static string[] PERMISSIONS_ALL = { Manifest.Permission.ReadContacts, Manifest.Permission.CallPhone, Manifest.Permission.ReadCalendar, Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage };

        /// <summary>
        /// Determines whether [is marshmallow or above].
        /// </summary>
        /// <returns>returns true if running on marshmallow or above else false</returns>
        public static bool IsMarshmallowOrAbove()
        {
            // Runtime permission requests exist only from API level 23 (Marshmallow); below that,
            // permissions are granted at install time.
            if ((int)Build.VERSION.SdkInt >= (int)global::Android.OS.BuildVersionCodes.M)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the all permission.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void CheckAllPermission(Activity context)
        {
            if (IsMarshmallowOrAbove())
            {
                // A single request for the whole set is made if any one of the five permissions is
                // missing, which also asks again for the ones already granted.
                if (ContextCompat.CheckSelfPermission(
                        context, Manifest.Permission.ReadContacts)
                        != (int)global::Android.Content.PM.Permission.Granted
                        || ContextCompat.CheckSelfPermission(
                        context, Manifest.Permission.CallPhone)
                        != (int)global::Android.Content.PM.Permission.Granted
                        || ContextCompat.CheckSelfPermission(
                        context, Manifest.Permission.ReadCalendar)
                        != (int)global::Android.Content.PM.Permission.Granted
                        || ContextCompat.CheckSelfPermission(
                        context, Manifest.Permission.WriteExternalStorage)
                        != (int)global::Android.Content.PM.Permission.Granted
                        || ContextCompat.CheckSelfPermission(
                        context, Manifest.Permission.ReadExternalStorage)
                        != (int)global::Android.Content.PM.Permission.Granted)
                {
                    RequestAllPermission(context);
                }
            }
        }

        /// <summary>
        /// Requests all permission.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void RequestAllPermission(Activity context)
        {
            // Every permission is requested together under one request code, so the result handler
            // has to check each permission on its own.
            ActivityCompat.RequestPermissions(
                    context,
                    PERMISSIONS_ALL,
                    REQUEST_ALLPERMISSION);
        }

        /// <summary>
        /// Checks the read contact permission.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void CheckReadContactPermission(Activity context)
        {
            if (IsMarshmallowOrAbove())
            {
                // If clear permission is not present then request for required permissions
                if (ContextCompat.CheckSelfPermission(
                        context, Manifest.Permission.ReadContacts)
                        != (int)global::Android.Content.PM.Permission.Granted)
                {
                    RequestReadContactPermission(context);
                }
            }
        }

        /// <summary>
        /// Request read contact permission
        /// </summary>
        /// <param name="context">current Activity</param>
        public static void RequestReadContactPermission(Activity context)
        {
            // Both branches send the same request; the rationale check changes nothing in what
            // happens.
            if (ActivityCompat
                    .ShouldShowRequestPermissionRationale(context,
                            Manifest.Permission.ReadContacts))
            {

                // Display a dialog asking for permission
                ActivityCompat.RequestPermissions(context,
                        new[] { Manifest.Permission.ReadContacts },
                        REQUEST_READCONTACT);

            }
            else
            {
                // Contact permissions have not been granted yet. Request them directly.
                ActivityCompat.RequestPermissions(context,
                        new[] { Manifest.Permission.ReadContacts },
                        REQUEST_READCONTACT);
            }
        }

        /// <summary>
        /// Checks the calling permission.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>Returns true if Calling permission exist else false</returns>
        public static bool CheckCallingPermission(Activity context)
        {
            // Check calling permission
            if (ContextCompat.CheckSelfPermission(
                            context, Manifest.Permission.CallPhone)
                            != (int)global::Android.Content.PM.Permission.Granted)
            {
                // Unlike the other checks, this one has no version guard and only reports the
                // state; the caller decides whether to request.
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Requests the call phone permission.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void RequestCallPhonePermission(Activity context)
        {
            // CALL_PHONE permission has not been granted.
            if (ActivityCompat
                    .ShouldShowRequestPermissionRationale(
                            context, Manifest.Permission.CallPhone))
            {

                // Display a dialog asking for permission
                ActivityCompat.RequestPermissions(context,
                        new[] { Manifest.Permission.CallPhone },
                        REQUEST_CALLPHONE);

            }
            else
            {

                // Call phone permissions have not been granted yet. Request them directly.
                ActivityCompat.RequestPermissions(context,
                        new[] { Manifest.Permission.CallPhone },
                        REQUEST_CALLPHONE);
            }
        }

        /// <summary>
        /// Checks the read Calendra permission.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void CheckReadCalendraPermission(Activity context)
        {
            // Check read calendar permissions
            if (ContextCompat.CheckSelfPermission(
                        context,
                        Manifest.Permission.ReadCalendar) != (int)global::Android.Content.PM.Permission.Granted)
            {
                // This check also has no version guard, so it may request the permission on any
                // API level.
                RequestReadCalendraPermission(context);
            }
        }

        /// <summary>
        /// Request read event/calendar permission
        /// </summary>
        /// <param name="context">current Activity</param>
        public static void RequestReadCalendraPermission(Activity context)
        {
            // Both branches make the same request; only the comments differ.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(context,
                       Manifest.Permission.ReadCalendar))
            {

                // Display a dialog asking for permission
                ActivityCompat.RequestPermissions(context,
                        new[] { Manifest.Permission.ReadCalendar },
                        REQUEST_READEVENT);

            }
            else
            {

                // Calendar permissions have not been granted yet. Request them directly.
                ActivityCompat.RequestPermissions(context,
                        new[] { Manifest.Permission.ReadCalendar },
                        REQUEST_READEVENT);
            }
        }

        /// <summary>
        /// Checks the read write permission.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>Returns true if read write permission exist else false</returns>
        public static bool CheckStoragePermission(Activity context)
        {
            // Check read write permissions
            if (ContextCompat.CheckSelfPermission(
                        context,
                        Manifest.Permission.ReadExternalStorage) != (int)global::Android.Content.PM.Permission.Granted
                        || ContextCompat.CheckSelfPermission(
                        context,
                        Manifest.Permission.WriteExternalStorage) != (int)global::Android.Content.PM.Permission.Granted)
            {
                // Access counts as present only when both read and write are granted.
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Requests the storage permission.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void RequestStoragePermission(Activity context)
        {
                // Read and write are requested together under one code, with no rationale or
                // version check.
                ActivityCompat.RequestPermissions(context,
                        new[] { Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage},
                        REQUEST_STORAGE);
        }
    }
}
