// Stand-in for ABP's async queryable executer, handing on to EF Core.
using Microsoft.EntityFrameworkCore;

namespace Volo.Abp.Linq;

public class AsyncQueryableExecuter
{
    public Task<List<T>> ToListAsync<T>(IQueryable<T> queryable) => queryable.ToListAsync();

    public Task<int> CountAsync<T>(IQueryable<T> queryable) => queryable.CountAsync();
}
