using System;

namespace DalreTix.Base.DataObjects
{
	public delegate bool SimpleRuleDelegate();

	/// <summary>
	/// A condition a data object must meet; PropertyName names the property it is about.
	/// </summary>
	public abstract class slRule
	{
		protected slRule(string propertyName, string description)
		{
			PropertyName = propertyName;
			Description = description;
		}

		public string PropertyName { get; }
		public string Description { get; }

		/// <summary>True when the object meets the rule.</summary>
		public abstract bool Check();

		public override string ToString()
		{
			return Description;
		}
	}

	/// <summary>
	/// A rule whose condition is a method of the data object.
	/// </summary>
	public class SimpleRule : slRule
	{
		private readonly SimpleRuleDelegate _Condition;

		public SimpleRule(string propertyName, string description, SimpleRuleDelegate condition) : base(propertyName, description)
		{
			_Condition = condition;
		}

		public override bool Check()
		{
			return _Condition();
		}
	}
}
