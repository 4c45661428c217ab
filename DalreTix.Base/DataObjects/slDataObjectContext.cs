using System;
using System.Collections.Generic;
using System.Data;
using DalreTix.Base.Interfaces;

namespace DalreTix.Base.DataObjects
{
	/// <summary>
	/// The data a set of collections works on: the DataSet with the tables and relations
	/// (given by the derived context's InitMetaData), the application and the value providers.
	/// </summary>
	[Serializable]
	public class slDataObjectContext
	{
		[NonSerialized]
		private IslAppContext _AppContext;

		public slDataObjectContext()
		{
			InitMetaData();
		}

		public DataSet Data { get; set; }

		public IslAppContext AppContext
		{
			get { return _AppContext; }
			set { _AppContext = value; }
		}

		public slValueProviders ValueProviders { get; } = new slValueProviders();

		protected virtual void InitMetaData()
		{
		}
	}

	/// <summary>
	/// The value providers of a context, by name (e.g. "gxCurrency").
	/// </summary>
	[Serializable]
	public class slValueProviders
	{
		[NonSerialized]
		private Dictionary<string, IslValueProvider> _Providers = new Dictionary<string, IslValueProvider>();

		public void Register(string name, IslValueProvider provider)
		{
			(_Providers ?? (_Providers = new Dictionary<string, IslValueProvider>()))[name] = provider;
		}

		/// <summary>The provider registered under the name; null when none is.</summary>
		public IslValueProvider this[string name]
		{
			get
			{
				IslValueProvider provider;
				return _Providers != null && _Providers.TryGetValue(name, out provider) ? provider : null;
			}
		}
	}
}
