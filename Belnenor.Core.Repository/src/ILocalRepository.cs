/*
 * Declares generic local storage operations chosen by entity type: indexing, clearing, inserting,
 * querying and removing records.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Belnenor.Core.Repository
{
    public interface ILocalRepository
    {
        void EnsureIndex<T, K>(Expression<Func<T, K>> indexProperty);
        void Clear<T>();
        void Insert<T>(T model);
        void Insert<T>(List<T> list);

        /// <summary>
        /// Returns one record matching the predicate, not a list.
        /// </summary>
        T Get<T>(Expression<Func<T, bool>> predicate);
        List<T> GetList<T>(Expression<Func<T, bool>> predicate);
        List<T> Get<T>();

        void Remove<T>(Expression<Func<T, bool>> predicate);
    }
}
