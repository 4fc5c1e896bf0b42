/*
 * Reads and updates Actualizer rows through the shared Context from GenericRepository, looking
 * records up by Name and saving timestamp changes.
 */
using Microsoft.EntityFrameworkCore;

namespace telmeRex.MSSQL.Repositories;

public class ActualizersRepository : GenericRepository, Interfaces.IActualizersRepository
{
    public ActualizersRepository( DbFactory dbFactory ) : base( dbFactory )
    {
    }

    public Task<Models.Actualizer[]> SelectAllActualizersAsync( )
    {
        return Context.Actualizer.ToArrayAsync( );
    }

    public Task<Models.Actualizer> ReadAsync( string name )
    {
        // FirstAsync throws InvalidOperationException when no row has this name, rather than
        // returning null.
        return Context.Actualizer.FirstAsync( x => x.Name == name );
    }

    public async Task UpdateDateTimeUtcAsync( string name, DateTime? nextLastUpdateDateTimeUtc, DateTime? nextStartDateTimeUtc )
    {
        var currentActualizer = await Context.Actualizer.FirstAsync( x => x.Name == name );

        // A null argument leaves the stored value unchanged.
        if ( nextLastUpdateDateTimeUtc.HasValue ) {
            currentActualizer.LastUpdateDateTimeUtc = nextLastUpdateDateTimeUtc.Value;
        }

        if ( nextStartDateTimeUtc.HasValue ) {
            currentActualizer.NextStartDateTimeUtc = nextStartDateTimeUtc;
        }

        // Stamped on every call, even when both arguments are null.
        currentActualizer.LastStartDateTimeUtc = DateTime.UtcNow;

        await Context.SaveChangesAsync( );
    }
}
