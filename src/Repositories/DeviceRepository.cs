/*
 * Fetches a tracked device by an exact serial number match, returning null when no device has that
 * serial.
 */
using System.Linq;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Repositories;

public class DeviceRepository : GenericRepository
{
    public DeviceRepository(DbFactory dbFactory) : base(dbFactory)
    {
    }

    public Device GetDevice(string serialNumber)
    {
        return Context.Device.FirstOrDefault(d => d.SerialNumber.Equals(serialNumber));
    }
}
