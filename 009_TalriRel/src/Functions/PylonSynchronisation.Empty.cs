using TalriRel.Settings;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace TalriRel.Functions
{
    internal partial class PylonSynchronisation
    {
	}
}
