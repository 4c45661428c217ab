/*
 * Holds flag name constants split by scope: the object-scoped nested class defines one string
 * constant, and the field-scoped nested class defines none.
 */
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class lormetroSchemaCustomFlags
    {
        public lormetroSchemaCustomFlags() {}

        public class ObjectScopedFlags
        {
          public const string Signature = "Signature";

          public ObjectScopedFlags() { }
        }
        
        public class FieldScopedFlags
        {

        public FieldScopedFlags() { }

        }
        
    }
}
