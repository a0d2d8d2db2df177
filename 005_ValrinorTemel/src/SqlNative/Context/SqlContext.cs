/*
 * A factory that returns a new SqlRepository for the given database name on every call.
 */
using Valrinor.Temel.SqlNative.Repositories;

namespace Valrinor.Temel.SqlNative.Context
{
    public class SqlContext
    {
        public static SqlRepository Create(string veriTabani)
        {
            return new SqlRepository(veriTabani);
        }

    }
}
