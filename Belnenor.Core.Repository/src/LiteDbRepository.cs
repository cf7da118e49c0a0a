/*
 * Stores and queries objects in a LiteDB file, with one collection per type, named after the
 * type's short name. Every operation opens its own database from the context and disposes it
 * before returning, so no handle outlives a call.
 */
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Belnenor.Core.Repository
{
    public class LiteDbRepository : ILocalRepository
    {
        readonly LiteDbContext dbContext;

        public LiteDbRepository(IDbContext dbContext)
        {
            // Exact type match, so a subclass of LiteDbContext is rejected as well.
            if (dbContext.GetType() == typeof(LiteDbContext))
                this.dbContext = ((LiteDbContext)dbContext);
            else
                throw new Exception("LiteDBRepository works with LiteDb Context only");
        }

        public void EnsureIndex<T, K>(Expression<Func<T, K>> property)
        {
            using (var db = dbContext.GetDatabase())
            {
                // Same-named types from different namespaces share one collection.
                var col = db.GetCollection<T>(typeof(T).Name);
                // The second argument makes the index unique, so storing a duplicate value then
                // fails.
                col.EnsureIndex(property, true);
            }
        }

        public void Clear<T>()
        {
            using (var db = dbContext.GetDatabase())
            {
                // Dropping the collection also drops its indexes, so EnsureIndex must be called
                // again.
                db.DropCollection(typeof(T).Name);
            }
        }

        public void Insert<T>(T model)
        {
            using (var db = dbContext.GetDatabase())
            {
                var col = db.GetCollection<T>(typeof(T).Name);
                // Upsert replaces a document with the same id, so Insert also updates.
                col.Upsert(model);
            }
        }

        public void Insert<T>(List<T> list)
        {
            using (var db = dbContext.GetDatabase())
            {
                var col = db.GetCollection<T>(typeof(T).Name);
                col.Upsert(list);
            }
        }

        public T Get<T>(Expression<Func<T, bool>> predicate)
        {
            using (var db = dbContext.GetDatabase())
            {
                var col = db.GetCollection<T>(typeof(T).Name);
                return col.Find(predicate).FirstOrDefault();
            }
        }
        public List<T> GetList<T>(Expression<Func<T, bool>> predicate)
        {
            using (var db = dbContext.GetDatabase())
            {
                var col = db.GetCollection<T>(typeof(T).Name);
                // ToList runs inside the using block because the lazy Find result can't be read
                // after disposal.
                return col.Find(predicate).ToList();
            }
        }
        public List<T> Get<T>()
        {
            using (var db = dbContext.GetDatabase())
            {
                var col = db.GetCollection<T>(typeof(T).Name);
                return col.FindAll().ToList();
            }
        }

        public void Remove<T>(Expression<Func<T, bool>> predicate)
        {
            using (var db = dbContext.GetDatabase())
            {
                var col = db.GetCollection<T>(typeof(T).Name);
                // Removes every match; no match is not an error.
                col.DeleteMany(predicate);
            }
        }
    }
}
