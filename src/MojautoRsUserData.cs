/*
 * Mirrors a user record as a flat mutable object whose property names use lowercase and
 * underscores, such as has_phone and is_phone_visible, so Newtonsoft.Json can map keys of that
 * spelling to them by name without attributes. Nested values use MojautoRsUserImages for images
 * and MojautoRsShowroomAddress for showroom_address, while locations stays an untyped object.
 * Accessors only read and write the backing fields.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace Obsalin
{
	public class MojautoRsUserData
	{
		/// <summary>
		/// Backing fields are hidden from debugger variable windows, so inspecting an instance
		/// shows only the property names that match the data keys.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _about;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _anonymous;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _hasPhone;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;

		/// <summary>
		/// Null until assigned; an absent or null images value leaves it null rather than an empty
		/// array.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MojautoRsUserImages[] _images;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isBanned;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isBusiness;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isPhoneVisible;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _lang;

		/// <summary>
		/// Typed as object, so whatever value arrives is kept without a fixed shape; with
		/// Newtonsoft.Json a JSON object or array becomes a JToken here.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object _locations;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _nameProvided;

		/// <summary>
		/// Independent of has_phone and is_phone_visible; nothing here ties the three together, so
		/// phone can be null or empty while those flags are true.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _phone;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MojautoRsShowroomAddress _showroomAddress;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _verificationStatus;

		public string about
		{
			[DebuggerStepThrough]
			get
			{
				return _about;
			}
			[DebuggerStepThrough]
			set
			{
				_about = value;
			}
		}

		public bool anonymous
		{
			[DebuggerStepThrough]
			get
			{
				return _anonymous;
			}
			[DebuggerStepThrough]
			set
			{
				_anonymous = value;
			}
		}

		public bool has_phone
		{
			[DebuggerStepThrough]
			get
			{
				return _hasPhone;
			}
			[DebuggerStepThrough]
			set
			{
				_hasPhone = value;
			}
		}

		/// <summary>
		/// A plain int, so an id above Int32.MaxValue or a non-integer in the input makes
		/// deserialization fail instead of being stored.
		/// </summary>
		public int id
		{
			[DebuggerStepThrough]
			get
			{
				return _id;
			}
			[DebuggerStepThrough]
			set
			{
				_id = value;
			}
		}

		public MojautoRsUserImages[] images
		{
			[DebuggerStepThrough]
			get
			{
				return _images;
			}
			[DebuggerStepThrough]
			set
			{
				_images = value;
			}
		}

		public bool is_banned
		{
			[DebuggerStepThrough]
			get
			{
				return _isBanned;
			}
			[DebuggerStepThrough]
			set
			{
				_isBanned = value;
			}
		}

		public bool is_business
		{
			[DebuggerStepThrough]
			get
			{
				return _isBusiness;
			}
			[DebuggerStepThrough]
			set
			{
				_isBusiness = value;
			}
		}

		public bool is_phone_visible
		{
			[DebuggerStepThrough]
			get
			{
				return _isPhoneVisible;
			}
			[DebuggerStepThrough]
			set
			{
				_isPhoneVisible = value;
			}
		}

		public string lang
		{
			[DebuggerStepThrough]
			get
			{
				return _lang;
			}
			[DebuggerStepThrough]
			set
			{
				_lang = value;
			}
		}

		public object locations
		{
			[DebuggerStepThrough]
			get
			{
				return _locations;
			}
			[DebuggerStepThrough]
			set
			{
				_locations = value;
			}
		}

		public string name
		{
			[DebuggerStepThrough]
			get
			{
				return _name;
			}
			[DebuggerStepThrough]
			set
			{
				_name = value;
			}
		}

		public bool name_provided
		{
			[DebuggerStepThrough]
			get
			{
				return _nameProvided;
			}
			[DebuggerStepThrough]
			set
			{
				_nameProvided = value;
			}
		}

		public string phone
		{
			[DebuggerStepThrough]
			get
			{
				return _phone;
			}
			[DebuggerStepThrough]
			set
			{
				_phone = value;
			}
		}

		public MojautoRsShowroomAddress showroom_address
		{
			[DebuggerStepThrough]
			get
			{
				return _showroomAddress;
			}
			[DebuggerStepThrough]
			set
			{
				_showroomAddress = value;
			}
		}

		public string verification_status
		{
			[DebuggerStepThrough]
			get
			{
				return _verificationStatus;
			}
			[DebuggerStepThrough]
			set
			{
				_verificationStatus = value;
			}
		}
	}
}
