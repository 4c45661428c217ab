/*
 * Marked serializable, this slDataObjectContext subclass overrides InitMetaData to set Data to a
 * new plInsuranceCoverageDataSet instance.
 */
using System;
using DalreTix.Base;

namespace Britetor.Data.Structure
{
	/// <summary>
    /// Implements a custom DataObjectContext.
    /// </summary>


    [Serializable()]
    public class plInsuranceCoverageDataContext:DalreTix.Base.DataObjects.slDataObjectContext
    {

	    protected override void InitMetaData()
        {
            this.Data = new plInsuranceCoverageDataSet();

        }
    }
}
