// Stand-in for the Android platform (Mono.Android): the Java.* types the app uses (Java.Lang.Object,
// ICharSequence, Java.IO.File) and empty types for namespaces the app imports but does not use.
using System;

namespace Java.Lang
{
    public interface ICharSequence
    {
        string ToString();
    }

    /// <summary>Base of every platform object; also boxes plain values (Tag, preference values).</summary>
    public class Object : IDisposable
    {
        internal readonly object Boxed;
        public Object() { }
        internal Object(object value) { Boxed = value; }

        public static implicit operator Object(int value) { return new Object(value); }
        public static implicit operator Object(long value) { return new Object(value); }
        public static implicit operator Object(bool value) { return new Object(value); }
        public static implicit operator Object(double value) { return new Object(value); }
        public static implicit operator Object(string value) { return value == null ? null : new JString(value); }
        public static explicit operator int(Object o) { return Convert.ToInt32(o.Boxed); }
        public static explicit operator long(Object o) { return Convert.ToInt64(o.Boxed); }
        public static explicit operator bool(Object o) { return (bool)o.Boxed; }
        public static explicit operator double(Object o) { return Convert.ToDouble(o.Boxed); }
        public static explicit operator string(Object o) { return o == null ? null : o.ToString(); }

        /// <summary>
        /// Boxed values use .NET invariant text, so true gives "True" and 1.0 gives "1", unlike
        /// Java's toString, which gives "true" and "1.0".
        /// </summary>
        public override string ToString() { return Boxed != null ? Convert.ToString(Boxed, System.Globalization.CultureInfo.InvariantCulture) : GetType().FullName + "@" + GetHashCode().ToString("x"); }
        public override bool Equals(object obj)
        {
            if (Boxed != null && obj is Object o && o.Boxed != null) return Boxed.Equals(o.Boxed);
            return base.Equals(obj);
        }
        public override int GetHashCode() { return Boxed != null ? Boxed.GetHashCode() : base.GetHashCode(); }
        /// <summary>
        /// This does nothing here, whereas in Mono.Android Dispose releases the reference to the
        /// object's Java peer.
        /// </summary>
        public void Dispose() { }
    }

    internal sealed class JString : Object, ICharSequence
    {
        public JString(string s) : base(s) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        readonly string path;
        public File(string path) { this.path = path.Length > 1 ? path.TrimEnd('/') : path; }
        public virtual string Path { get { return path; } }
        public virtual bool Exists() { return System.IO.File.Exists(path) || System.IO.Directory.Exists(path); }
        public virtual bool Mkdirs()
        {
            if (Exists()) return false;
            // A failure here throws, as Directory.CreateDirectory does, unlike Java's mkdirs,
            // which returns false.
            System.IO.Directory.CreateDirectory(path);
            return true;
        }
        public override string ToString() { return path; }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object { }
}

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object { }
}

namespace Android.Database.Sqlite
{
    public class SQLiteException : Exception { }
}

namespace Android.Text.Format
{
    public static class DateFormat { }
}
