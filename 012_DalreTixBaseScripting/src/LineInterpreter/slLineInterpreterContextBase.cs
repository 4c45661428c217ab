/*
 * Base class for generated line-interpreter classes. It creates empty input and output argument
 * dictionaries and a protected resource map, so derived script code can use them immediately.
 */
using System.Collections.Generic;

namespace DalreTix.Base.Scripting.LineInterpreter
{
    public class slLineInterpreterContextBase
    {
        public Dictionary<string, object> InArgs { get;protected set; }
        public Dictionary<string, object> OutArgs { get; protected set; }
        protected Dictionary<string, string> Resources {get;set;}

        public slLineInterpreterContextBase()
        {
            InArgs = new Dictionary<string, object>();
            OutArgs = new Dictionary<string, object>();
            Resources = new Dictionary<string, string>();
        }

        
    }
}
