// Stand-in for ABP's EF Core repository, handing on to EF Core.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Linq;

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore;

public class EfCoreRepository<TDbContext, TEntity, TKey>(TDbContext dbContext) : IRepository<TEntity, TKey>, ITransientDependency
    where TDbContext : DbContext
    where TEntity : class
{
    protected DbSet<TEntity> DbSet => dbContext.Set<TEntity>();

    public AsyncQueryableExecuter AsyncExecuter { get; } = new();

    public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult<IQueryable<TEntity>>(DbSet);

    public Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();

    public Task<List<TEntity>> GetListAsync() => DbSet.ToListAsync();

    public Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate) => DbSet.Where(predicate).ToListAsync();

    public async Task<TEntity> GetAsync(TKey id) =>
        await DbSet.FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);

    public async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false)
    {
        await DbSet.AddAsync(entity);
        if (autoSave)
        {
            await dbContext.SaveChangesAsync();
        }

        return entity;
    }

    /// <summary>
    /// Saves immediately, whereas ABP's UpdateAsync waits for autoSave or the unit of work.
    /// </summary>
    public async Task<TEntity> UpdateAsync(TEntity entity)
    {
        DbSet.Update(entity);
        await dbContext.SaveChangesAsync();
        return entity;
    }

    /// <summary>
    /// A missing id throws here through GetAsync, whereas ABP's DeleteAsync by id returns quietly.
    /// </summary>
    public async Task DeleteAsync(TKey id)
    {
        DbSet.Remove(await GetAsync(id));
        await dbContext.SaveChangesAsync();
    }
}
