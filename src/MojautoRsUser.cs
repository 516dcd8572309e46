/*
 * Wraps a single MojautoRsUserData under Data, matching a shape where the user record is nested
 * one level down.
 */
using System.Diagnostics;

namespace Obsalin
{
	public class MojautoRsUser
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MojautoRsUserData _data;

		public MojautoRsUserData Data
		{
			[DebuggerStepThrough]
			get
			{
				return _data;
			}
			[DebuggerStepThrough]
			set
			{
				_data = value;
			}
		}
	}
}
