/*
 * Holds the program's user-editable settings as a plain mutable object: credentials, phone
 * formatting and filtering strings, a flag about keeping only records with phones, three Min/Max
 * integer pairs, a URL filter list, a list-page URL template and a database connection string. The
 * constructor assigns all fourteen properties, so a new instance is usable without loading
 * anything. The setters store values unchanged, with no validation or change notification.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
	public class AppSettings
	{
		/// <summary>
		/// DebuggerBrowsable Never hides each backing field from debugger variable windows, so only
		/// the matching property is shown; the same attribute repeats on every field below.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _phoneFormat;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _filterPhoneInitial;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _username;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _password;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isSaveOnlyHasPhone;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _intervalListMin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _intervalListMax;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _intervalNextPageMin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _intervalNextPageMax;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _intervalDetailMin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _intervalDetailMax;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _filterUrls;

		public string PhoneFormat
		{
			// DebuggerStepThrough makes the debugger step over these trivial accessors; every
			// accessor of the backed properties carries it.
			[DebuggerStepThrough]
			get
			{
				return _phoneFormat;
			}
			[DebuggerStepThrough]
			set
			{
				_phoneFormat = value;
			}
		}

		public string FilterPhoneInitial
		{
			[DebuggerStepThrough]
			get
			{
				return _filterPhoneInitial;
			}
			[DebuggerStepThrough]
			set
			{
				_filterPhoneInitial = value;
			}
		}

		public string Username
		{
			[DebuggerStepThrough]
			get
			{
				return _username;
			}
			[DebuggerStepThrough]
			set
			{
				_username = value;
			}
		}

		public string Password
		{
			[DebuggerStepThrough]
			get
			{
				return _password;
			}
			[DebuggerStepThrough]
			set
			{
				_password = value;
			}
		}

		public bool IsSaveOnlyHasPhone
		{
			[DebuggerStepThrough]
			get
			{
				return _isSaveOnlyHasPhone;
			}
			[DebuggerStepThrough]
			set
			{
				_isSaveOnlyHasPhone = value;
			}
		}

		/// <summary>
		/// IntervalListMin/Max, IntervalNextPageMin/Max and IntervalDetailMin/Max form three range
		/// pairs. The setters accept any int, so keeping each Min no greater than its Max is up to
		/// whoever assigns them.
		/// </summary>
		public int IntervalListMin
		{
			[DebuggerStepThrough]
			get
			{
				return _intervalListMin;
			}
			[DebuggerStepThrough]
			set
			{
				_intervalListMin = value;
			}
		}

		public int IntervalListMax
		{
			[DebuggerStepThrough]
			get
			{
				return _intervalListMax;
			}
			[DebuggerStepThrough]
			set
			{
				_intervalListMax = value;
			}
		}

		public int IntervalNextPageMin
		{
			[DebuggerStepThrough]
			get
			{
				return _intervalNextPageMin;
			}
			[DebuggerStepThrough]
			set
			{
				_intervalNextPageMin = value;
			}
		}

		public int IntervalNextPageMax
		{
			[DebuggerStepThrough]
			get
			{
				return _intervalNextPageMax;
			}
			[DebuggerStepThrough]
			set
			{
				_intervalNextPageMax = value;
			}
		}

		public int IntervalDetailMin
		{
			[DebuggerStepThrough]
			get
			{
				return _intervalDetailMin;
			}
			[DebuggerStepThrough]
			set
			{
				_intervalDetailMin = value;
			}
		}

		public int IntervalDetailMax
		{
			[DebuggerStepThrough]
			get
			{
				return _intervalDetailMax;
			}
			[DebuggerStepThrough]
			set
			{
				_intervalDetailMax = value;
			}
		}

		public string FilterUrls
		{
			[DebuggerStepThrough]
			get
			{
				return _filterUrls;
			}
			[DebuggerStepThrough]
			set
			{
				_filterUrls = value;
			}
		}

		/// <summary>
		/// Contains a {0} placeholder, so it takes one formatted value: string.Format(ListUrl, 2)
		/// gives stubs/site/2.html.
		/// </summary>
		public string ListUrl { get; set; }

		public string ConnectionString { get; set; }

		/// <summary>
		/// Because the constructor assigns every property, a JSON deserializer that calls it keeps
		/// these defaults for any key absent from the input.
		/// </summary>
		public AppSettings()
		{
			Username = "";
			Password = "";
			// These two defaults and FilterUrls are produced at run time by Module1.SERT from a
			// string and an integer, not written as plain literals.
			PhoneFormat = Module1.SERT("", 1516013390);
			FilterPhoneInitial = Module1.SERT("", 1797240670);
			IsSaveOnlyHasPhone = true;
			IntervalListMin = 1;
			IntervalListMax = 5;
			IntervalNextPageMin = 1;
			IntervalNextPageMax = 5;
			IntervalDetailMin = 1;
			IntervalDetailMax = 5;
			FilterUrls = Module1.SERT("◶◵◹►◺◦▹◰◵◠◵►◺◱◠◨◷◦◽◠◱◻►◷◻◹◨◰◻◡◶◸◱◷◸◽◷◿►◺◱◠◨◲◵◷◱◶◻◻◿►◺◱◠◨◲◷◳▹◵◤◽►◱◬◤◻◺◱◵►◷◻◹◨◳◻◻◳◸◱▹◵◺◵◸◭◠◽◷◧►◷◻◹◨◳◻◻◳◸◱◵◰◧◱◦◢◽◷◱◧►◷◻◹◨◳◻◻◳◸◱◧◭◺◰◽◷◵◠◽◻◺►◷◻◹◨◳◻◻◳◸◱◡◧◱◦◷◻◺◠◱◺◠►◷◻◹◨◳◧◠◵◠◽◷►◷◻◹◨◹◳◽◰►◷◻◹◨◠◽◿◠◻◿►◷◻◹◨◠◦◵◷◿◽◺◳►◻◸◬▹◧◠►◷◻◹◨◣◮◦◿◠►◷◻◹◨◳◻►◱◦◻▹◵◰◢◱◦◠◽◧◽◺◳►◷◻◹◨◳◻►◱◦◻▹◵◰◢◱◦◠◽◧◽◺◳►◷◻◹▻◱◵◷◠◦◸►◳◻◨◽►◶◺◳◤◦◹►◷◻◹◨◶◻◺◳◵◷◵◹◧►◷◻◹◨◧◠◵◠◽◷►◱◵◶◽◰◧►◷◻◹", 1694180756);
			ListUrl = "stubs/site/{0}.html";
			ConnectionString = "Server=127.0.0.1;Database=leads;User ID=leads;Password=leads";
		}
	}
}
