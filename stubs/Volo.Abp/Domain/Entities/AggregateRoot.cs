// Stand-in for ABP's entity base classes.
using System.ComponentModel.DataAnnotations.Schema;

namespace Volo.Abp.Domain.Entities;

public abstract class Entity<TKey>
{
    public TKey Id { get; set; }
}

public abstract class AggregateRoot<TKey> : Entity<TKey>
{
    /// <summary>
    /// Unlike ABP's, never stored in the database.
    /// </summary>
    [NotMapped]
    public Dictionary<string, object> ExtraProperties { get; } = new();
}

public class EntityNotFoundException(Type entityType, object id) : Exception($"There is no {entityType.Name} with id {id}");
