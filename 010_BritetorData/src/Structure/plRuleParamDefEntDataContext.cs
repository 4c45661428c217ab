/*
 * Defines a serializable slDataObjectContext subclass whose InitMetaData override assigns a new
 * plRuleParamDefEntDataSet instance to the inherited Data property.
 */
using System;
using DalreTix.Base;

namespace Britetor.Data.Structure
{
	/// <summary>
    /// Implements a custom DataObjectContext.
    /// </summary>


    [Serializable()]
    public class plRuleParamDefEntDataContext:DalreTix.Base.DataObjects.slDataObjectContext
    {

	    protected override void InitMetaData()
        {
            this.Data = new plRuleParamDefEntDataSet();

        }
    }
}
