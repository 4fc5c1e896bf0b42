/*
 * Base for the repositories: holds the context taken from DbFactory and offers generic add and
 * list helpers over any entity set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace telmeRex.MSSQL.Repositories;

public class GenericRepository
{
    public readonly telmeRexContext Context;

    public GenericRepository(DbFactory dbFactory)
    {
        Context = dbFactory.DbContext;
    }

    /// <summary>
    /// Only marks the entity as added; it is inserted at the next SaveChanges.
    /// </summary>
    public EntityEntry<T> Add<T>(T entity) where T : class
    {
        return Context.Set<T>().Add(entity);
    }

    public List<T> GetAll<T>() where T : class
    {
        return Context.Set<T>().ToList();
    }

    public List<T> GetAllBy<T>(Expression<Func<T, bool>> predicate) where T : class
    {
        // The predicate is an expression, so the filtering runs in the database.
        return Context.Set<T>().Where(predicate).AsQueryable().ToList();
    }
}
