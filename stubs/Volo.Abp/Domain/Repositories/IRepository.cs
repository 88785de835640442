// Stand-in for ABP's repository interface.
using System.Linq.Expressions;
using Volo.Abp.Linq;

namespace Volo.Abp.Domain.Repositories;

public interface IRepository<TEntity, TKey>
{
    AsyncQueryableExecuter AsyncExecuter { get; }

    Task<IQueryable<TEntity>> GetQueryableAsync();

    Task<IQueryable<TEntity>> WithDetailsAsync();

    Task<List<TEntity>> GetListAsync();

    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);

    Task<TEntity> GetAsync(TKey id);

    Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false);

    /// <summary>
    /// ABP's UpdateAsync also takes autoSave, but this stub's does not.
    /// </summary>
    Task<TEntity> UpdateAsync(TEntity entity);

    Task DeleteAsync(TKey id);
}
