/*
 * Abstracts how a repository obtains a LiteDB database to work on.
 */
using LiteDB;

namespace Belnenor.Core.Repository
{
    public interface IDbContext
    {
        LiteDatabase GetDatabase();
    }
}
