/*
 * Static helpers for conference and contact data: an MD5 hex digest, email validation that maps
 * internationalised domains before a pattern check, contact identity and lookup by dial-out number
 * plus extension, and phone-number normalisation with the user's country code. Others turn DTMF
 * actions, extension types and auto-dialout types into OsSpecific strings, build an encrypted
 * number-list URL, convert UTC and local times, and copy participants and contact groups. The
 * lookups build on IsEqual and GetContactId, and the group copy builds on GetParticipantCopy.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Net;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
	public class Utility
	{
		/// <summary>
		/// Gets the md5 hash.
		/// </summary>
		/// <returns>The md5 hash.</returns>
		/// <param name="input">Input.</param>
		internal static string GetMd5Hash(string input)
		{
			// Create a new instance of the MD5 object.
			MD5 md5Hasher = MD5.Create();

			// Convert the input string to a byte array and compute the hash.
			byte[] data = md5Hasher.ComputeHash(Encoding.ASCII.GetBytes(input));

			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			StringBuilder sBuilder = new StringBuilder();

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for (int i = 0; i < data.Length; i++)
			{
				// Each byte becomes two lowercase hex digits, so the 16-byte digest gives 32
				// characters. Because the input was encoded as ASCII, any non-ASCII character was
				// hashed as '?'.
				sBuilder.Append(data[i].ToString("x2"));
			}
			// Return the hexadecimal string.
			return sBuilder.ToString();
		}

		/// <summary>
		/// The invalid flag carries a DomainMapper failure back through the Regex.Replace callback,
		/// so one instance serves one call at a time. The static IsValidEmail creates a fresh
		/// instance per call.
		/// </summary>
		public class RegexUtilities
		{
			private bool invalid = false;

			/// <summary>
			/// Determines if the string is a valid email address
			/// </summary>
			/// <param name="strIn">string to test</param>
			/// <returns>true: valid email address, false: invalid email address</returns>
			public bool IsValidEmail(string strIn)
			{
				// Cleared first so that a failure from an earlier call on this instance cannot
				// reject this address.
				invalid = false;
				if (string.IsNullOrEmpty(strIn))
					return false;

				// Use IdnMapping class to convert Unicode domain names.
				try
				{
					// Captures the first '@' and everything after it, and DomainMapper rewrites
					// that domain to its ASCII form. A match taking over 200 ms counts as invalid.
					strIn = Regex.Replace(strIn, @"(@)(.+)$", this.DomainMapper, RegexOptions.None, TimeSpan.FromMilliseconds(200));
				}
				catch (System.Text.RegularExpressions.RegexMatchTimeoutException)
				{
					return false;
				}

				if (invalid)
					return false;

				// Return true if strIn is in valid e-mail format. 
				try
				{
					// The local part is either a quoted string closed by an unescaped quote, or a
					// run that starts and ends with a letter or digit and has no two dots in a
					// row. The domain is either four bracketed 1-3 digit groups, or dotted labels
					// ending in a 2 to 24 character label. Case is ignored, and matching stops
					// after 250 ms.
					return Regex.IsMatch(strIn,
					 @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
					 @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
					 RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
				}
				catch (System.Text.RegularExpressions.RegexMatchTimeoutException)
				{
					return false;
				}
			}

			/// <summary>
			/// Group 1 is the '@' and group 2 is the domain. If IdnMapping rejects the domain, the
			/// method sets invalid and returns the text unchanged, so IsValidEmail rejects the
			/// address after Replace returns.
			/// </summary>
			private string DomainMapper(Match match)
			{
				// IdnMapping class with default property values.
				IdnMapping idn = new IdnMapping();

				string domainName = match.Groups[2].Value;
				try
				{
					domainName = idn.GetAscii(domainName);
				}
				catch (ArgumentException)
				{
					invalid = true;
				}

				return match.Groups[1].Value + domainName;
			}
		}

		public static bool IsValidEmail(string email)
		{
			return new RegexUtilities().IsValidEmail(email);
		}

		public static string GetContactId(ConferenceParticipant contact)
		{
			return GetContactId(contact.DialOutNumber, contact.DialOutExtn);
		}

		/// <summary>
		/// Phone "555" with extension "12" gives "555#12", and a null extension gives "555#".
		/// </summary>
		public static string GetContactId(string phone, string extension)
		{
			return phone + "#" + extension;
		}

		/// <summary>
		/// Returns null when either argument is null.
		/// </summary>
		public static ConferenceParticipant FindContactInContactList(ConferenceParticipant contact, List<ConferenceParticipant> contactList)
		{
			if (contact != null && contactList != null)
			{
				return FindContactInContactList(contact.DialOutNumber, contact.DialOutExtn, contactList);
			}
			else
				return null;
		}

		public static ConferenceParticipant FindContactInContactList(string phone, string extention, List<ConferenceParticipant> contactList)
		{
			ConferenceParticipant participant = null;
			if (contactList != null)
			{
				// Stops at the first match, so with duplicates the earliest entry wins. Returns
				// null when nothing matches.
				foreach (var temp in contactList)
				{
					if (IsEqual(temp.DialOutNumber, phone) && IsEqual(temp.DialOutExtn, extention))
					{
						participant = temp;
						break;
					}
				}
			}
			return participant;
		}

		/// <summary>
		/// Null, empty and whitespace-only strings all count as equal to one another. Any other
		/// pair must match exactly, case-sensitively.
		/// </summary>
		public static bool IsEqual(string str1, string str2)
		{
			if (string.IsNullOrWhiteSpace(str1) && string.IsNullOrWhiteSpace(str2))
				return true;
			if (str1 == str2)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Compares the joined ids rather than using IsEqual, so null and empty extensions match,
		/// but a whitespace-only extension differs from an empty one.
		/// </summary>
		public static bool IsContactIdEqual(ConferenceParticipant first, ConferenceParticipant second)
		{
			return GetContactId(first).Equals(GetContactId(second));
		}

		/// <summary>
		/// Gives day, short month and four-digit year, a literal '|', then 12-hour time with the
		/// AM/PM designator. Month and designator follow the current culture.
		/// </summary>
		public static string GetFormatedDateTime(DateTime datetime)
		{
			return string.Format("{0:dd MMM yyyy | hh:mm tt}", datetime);
		}

		/// <summary>
		/// Keeps only digits and drops a leading "00". A number typed without '+' loses one leading
		/// '0' and gains userInfo.CountryCode unless it already starts with it. With code "49",
		/// "0301 234" becomes "49301234", and both "+33 1 2" and "0033 12" become "3312".
		/// </summary>
		public static string GetSelvabexPhoneNumber(string phoneNumber, User userInfo)
		{
			string number = string.Empty;
			bool hasPlus = false;
			// With an empty phoneNumber or a null userInfo, the input comes back unchanged, with
			// null turned into an empty string.
			if (!string.IsNullOrEmpty(phoneNumber) && userInfo != null)
			{
				hasPlus = phoneNumber.StartsWith("+");
				foreach (char ch in phoneNumber.ToCharArray())
				{
					if (Char.IsNumber(ch))
						number += ch.ToString();
				}
				if (number.Length > 0)
				{
					if (number.StartsWith("00"))
					{
						number = number.Substring(2);
					}
					else if (!hasPlus)
					{
						if (number.StartsWith("0"))
							number = number.Substring(1);

						if (!number.StartsWith(userInfo.CountryCode))
						{
							number = userInfo.CountryCode + number;
						}
					}
				}
			}
			else
			{
				//this is just an extensions not a number
				number += phoneNumber;
			}
			return number;
		}

		/// <summary>
		/// An action with no case returns an empty string.
		/// </summary>
		public static string GetConfDtmfActionDescription(ConferenceDtmfAction action)
		{
			string text = string.Empty;
			switch (action)
			{
			case ConferenceDtmfAction.ClosureExtension:
				text = OsSpecific.GetString("DTMFCLOSUREEXTENSION");
				break;
			case ConferenceDtmfAction.ConferenceExtension:
				text = OsSpecific.GetString("DTMFCONFEXTENSION");
				break;
			case ConferenceDtmfAction.ConferenceJoin:
				text = OsSpecific.GetString("DTMFCONFERENCEJOIN");
				break;
			case ConferenceDtmfAction.Dialout:
				text = OsSpecific.GetString("DTMFDIALOUT");
				break;
			case ConferenceDtmfAction.EndConference:
				text = OsSpecific.GetString("DTMFENDCONF");
				break;
			case ConferenceDtmfAction.FloodGate:
				text = OsSpecific.GetString("DTMFFLOODGATE");
				break;
			case ConferenceDtmfAction.LeaveConference:
				text = OsSpecific.GetString("DTMFLEAVECONFERENCE");
				break;
			case ConferenceDtmfAction.LectureMode:
				text = OsSpecific.GetString("DTMFLECTUREMODE");
				break;
			case ConferenceDtmfAction.Lock:
				text = OsSpecific.GetString("DTMFLOCK");
				break;
			case ConferenceDtmfAction.MicVolumeDown:
				text = OsSpecific.GetString("DTMFMICVOLUMEDOWN");
				break;
			case ConferenceDtmfAction.MicVolumeUp:
				text = OsSpecific.GetString("DTMFMICVOLUMEUP");
				break;
			case ConferenceDtmfAction.Operator:
				text = OsSpecific.GetString("DTMFOPERATOR");
				break;
			case ConferenceDtmfAction.PlayParticipantCount:
				text = OsSpecific.GetString("DTMFPLAYPARTICIPANTCOUNT");
				break;
			case ConferenceDtmfAction.Poll1:
				text = OsSpecific.GetString("DTMFPOLL1");
				break;
			case ConferenceDtmfAction.Poll2:
				text = OsSpecific.GetString("DTMFPOLL2");
				break;
			case ConferenceDtmfAction.Poll3:
				text = OsSpecific.GetString("DTMFPOLL3");
				break;
			case ConferenceDtmfAction.Poll4:
				text = OsSpecific.GetString("DTMFPOLL4");
				break;
			case ConferenceDtmfAction.Poll5:
				text = OsSpecific.GetString("DTMFPOLL5");
				break;
			case ConferenceDtmfAction.Qna:
				text = OsSpecific.GetString("DTMFQNA");
				break;
			case ConferenceDtmfAction.QnaAskQuestion:
				text = OsSpecific.GetString("DTMFQNAASKQUESTION");
				break;
			case ConferenceDtmfAction.QnaPickNext:
				text = OsSpecific.GetString("DTMFQNAPICKNEXT");
				break;
			case ConferenceDtmfAction.Recording:
				text = OsSpecific.GetString("DTMFRECORDING");
				break;
			case ConferenceDtmfAction.RollCall:
				text = OsSpecific.GetString("DTMFROLLCALL");
				break;
			case ConferenceDtmfAction.RollCallStart:
				text = OsSpecific.GetString("DTMFROLLCALLSTART");
				break;
			case ConferenceDtmfAction.SelfMute:
				text = OsSpecific.GetString("DTMFSELFMUTE");
				break;
			case ConferenceDtmfAction.SpeakerVolumeDown:
				text = OsSpecific.GetString("DTMFSPEAKERVOLUMEDOWN");
				break;
			case ConferenceDtmfAction.SpeakerVolumeUp:
				text = OsSpecific.GetString("DTMFSPEAKERVOLUMEUP");
				break;
			}
			return text;
		}

		/// <summary>
		/// Unlike the DTMF helper, an unlisted type falls back to the None label rather than to an
		/// empty string.
		/// </summary>
		public static string GetPbxExtensionTypeName(PbxExtensionType type)
		{
			switch (type)
			{
				case PbxExtensionType.BargeIn:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_BARGEIN");
				case PbxExtensionType.Board:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_BOARD");
				case PbxExtensionType.CallForward:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_CALLFORWARD");
				case PbxExtensionType.Conference:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_CONFERENCE");
				case PbxExtensionType.Echo:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_ECHO");
				case PbxExtensionType.Hunt:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_HUNT");
				case PbxExtensionType.HuntLogin:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_HUNTLOGIN");
				case PbxExtensionType.HuntLogout:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_HUNTLOGOUT");
				case PbxExtensionType.Ivr:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_IVR");
				case PbxExtensionType.None:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_NONE");
				case PbxExtensionType.PickUp:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_PICKUP");
				case PbxExtensionType.User:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_USER");
				case PbxExtensionType.External:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_EXTERNAL");
				case PbxExtensionType.DigitsGatherIvr:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_DIGIT_GETHER_IVR");
				default:
					return OsSpecific.GetString("PBX_EXTENSION_TYPE_NONE");
			}
		}

		/// <summary>
		/// ModeratorEntry uses the CHAIRPERSON_ENTRY key, which is also the fallback for any other
		/// value.
		/// </summary>
		public static string GetConferenceAutoDialoutTypeName(ConferenceAutoDialoutType type)
		{
			switch (type)
			{
				case ConferenceAutoDialoutType.ModeratorEntry:
					return OsSpecific.GetString("CHAIRPERSON_ENTRY");
				case ConferenceAutoDialoutType.ParticipantCount:
					return OsSpecific.GetString("PARTICIPANT_COUNT");
				case ConferenceAutoDialoutType.ScheduledTime:
					return OsSpecific.GetString("SCHEDULE_TIME");
				case ConferenceAutoDialoutType.Time:
					return OsSpecific.GetString("TIME_BASED");
				default:
					return OsSpecific.GetString("CHAIRPERSON_ENTRY");
			}
		}

		/// <summary>
		/// The NUMBER_LIST_LONG_URL string is a template whose two tokens are replaced by the
		/// encrypted conference Id and participant pin.
		/// </summary>
		public static string GetNumberListUrl(EnConference conference)
		{
			string numberListLongUrl = OsSpecific.GetString("NUMBER_LIST_LONG_URL");
			numberListLongUrl = numberListLongUrl.Replace("###CONF_ID_ENCRYPTED###", Encryptor(conference.Id));
			numberListLongUrl = numberListLongUrl.Replace("###CONF_PPIN_ENCRYPTED###", Encryptor(conference.ParticipantPin));
			return numberListLongUrl;
		}

		/// <summary>
		/// AES key and IV are derived by PBKDF2 from fixed inputs, so the same text always yields
		/// the same output. The result is the Base64 of the ciphertext, URL-encoded.
		/// </summary>
		private static string Encryptor(string text)
		{
			var key = "YOUR-ENCRYPTION-KEY";

			const string salt = "YOUR-ENCRYPTION-SALT";

			DeriveBytes derivedKey = new Rfc2898DeriveBytes(key, Encoding.Unicode.GetBytes(salt));
			SymmetricAlgorithm aesAlg = new AesManaged();
			// Sizes are in bits, so >> 3 gives bytes: 32 for the default 256-bit key and 16 for
			// the 128-bit block. The second GetBytes call continues the derived stream, so the IV
			// is the bytes after the key.
			byte[] bKey = derivedKey.GetBytes(aesAlg.KeySize >> 3); // retrieve key
			byte[] bIV = derivedKey.GetBytes(aesAlg.BlockSize >> 3); // retrieve IV

			ICryptoTransform encryptor = aesAlg.CreateEncryptor(bKey, bIV);

			using (var msEncrypt = new MemoryStream())
			{
				using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
				using (var swEncrypt = new StreamWriter(csEncrypt, Encoding.Unicode))
				{
					// Written as UTF-16, two bytes per character. Leaving both using blocks
					// flushes the final padded block, which is why ToArray is read only after
					// them.
					swEncrypt.Write(text);
				}

				// replace unsafe characters from a url perspective, this aids issues regarding forwarding HTTP POSTed results
				return WebUtility.UrlEncode(Convert.ToBase64String(msEncrypt.ToArray())).Replace('+', '-').Replace('/', '_').Replace('=', '.');
			}
		}

		/// <summary>
		/// DateTime.MinValue passes through unchanged, so an unset value does not shift by the zone
		/// offset. ToUniversalTime treats an Unspecified value as local.
		/// </summary>
		public static DateTime GetUniversalTime(DateTime dateTime)
		{
			if (dateTime == DateTime.MinValue)
			{
				return DateTime.MinValue;
			}
			return dateTime.ToUniversalTime();
		}

		/// <summary>
		/// Same MinValue rule as above. ToLocalTime treats an Unspecified value as UTC.
		/// </summary>
		public static DateTime GetLocalTime(DateTime dateTime)
		{
			if (dateTime == DateTime.MinValue)
			{
				return DateTime.MinValue;
			}
			return dateTime.ToLocalTime();
		}

		public static DateTime NSDateToDateTime(object date)
		{
			return DateTime.MinValue;
		}

		public static object DateTimeToNSDate(DateTime date)
		{
			return DateTime.MinValue;
		}


		/// <summary>
		/// Copies the listed fields into a new participant but leaves Id unset, unlike
		/// GetCopyConferenceParticipant.
		/// </summary>
		public static ConferenceParticipant GetParticipantCopy(ConferenceParticipant contact)
		{
			ConferenceParticipant copyContact = new ConferenceParticipant();
			copyContact.Address = contact.Address;
			copyContact.City = contact.City;
			copyContact.Country = contact.Country;
			copyContact.Custom1 = contact.Custom1;
			copyContact.Custom2 = contact.Custom2;
			copyContact.Department = contact.Department;
			copyContact.DialOutExtn = contact.DialOutExtn;
			copyContact.DialOutNumber = contact.DialOutNumber;
			copyContact.Email = contact.Email;
			copyContact.EmployeeId = contact.EmployeeId;
			copyContact.Fax = contact.Fax;
			copyContact.Name = contact.Name;
			copyContact.Organization = contact.Organization;
			copyContact.Phone = contact.Phone;
			copyContact.PhoneExtn = contact.PhoneExtn;
			copyContact.StateCounty = contact.StateCounty;
			copyContact.Type = contact.Type;
			return copyContact;
		}

		public static ConferenceContactGroup GetConferenceContactGroupCopy(ConferenceContactGroup group)
		{
			ConferenceContactGroup copyGroup = new ConferenceContactGroup();
			copyGroup.Name = group.Name;
			// The copy always has a list, which is empty when the source has none. The copied
			// contacts carry no Id because GetParticipantCopy skips it.
			copyGroup.Contacts = new List<ConferenceParticipant>();
			if (group.Contacts != null)
			{
				foreach (ConferenceParticipant contact in group.Contacts)
				{
					copyGroup.Contacts.Add(GetParticipantCopy(contact));
				}
			}
			return copyGroup;
		}

		public static ConferenceParticipant GetCopyConferenceParticipant(ConferenceParticipant source)
		{
			return new ConferenceParticipant()
			{
				Address = source.Address,
				City = source.City,
				Country = source.Country,
				Custom1 = source.Custom1,
				Custom2 = source.Custom2,
				Department = source.Department,
				DialOutExtn = source.DialOutExtn,
				DialOutNumber = source.DialOutNumber,
				Email = source.Email,
				EmployeeId = source.EmployeeId,
				Fax = source.Fax,
				Id=source.Id,
				Name = source.Name,
				Organization = source.Organization,
				Phone = source.Phone,
				PhoneExtn = source.PhoneExtn,
				StateCounty = source.StateCounty,
				Type = source.Type
			};
		}
	}
}
