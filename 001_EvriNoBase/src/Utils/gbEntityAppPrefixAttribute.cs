/*
 * Attribute that gives a class a single string prefix; the prefix is set only through the
 * constructor and can only be read afterwards.
 */
using System;

namespace EvriNo.Base.Utils
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
	public class gbEntityAppPrefixAttribute: Attribute
	{
		private string _Prefix;

		#region gbEntityAppPrefixAttribute(string prefix)

		public gbEntityAppPrefixAttribute(string prefix)
          {
            Prefix = prefix;
          }

		#endregion

		#region string Prefix { get; set; }

		public string Prefix
		{
			get { return _Prefix;  }
			private set { _Prefix = value; }
		}

		#endregion
	}
}
