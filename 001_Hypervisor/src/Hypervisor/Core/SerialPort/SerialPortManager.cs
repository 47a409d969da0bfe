/*
 * Stores and lists serial port type settings in the database, keyed by port key.
 */
using Hypervisor.Core.Enums;
using MetaHypervisor.Core;
using MetaHypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;

namespace Hypervisor.Core.SerialPort;

public class SerialPortManager
{
    private readonly IHypervisorDbContext _context;

    public SerialPortManager(IHypervisorDbContext context)
    {
        _context = context;
    }
    
    public async Task SetSerialPort(string key, SerialPortType type)
    {
        // Works as an upsert by Key: a missing row is created, and an existing row only has its
        // Type replaced.
        var serialPort = await _context.SerialPortInfos.FirstOrDefaultAsync(x=>x.Key==key);
        if (serialPort is null)
        {
            // Fully qualified to pick the database entity over this namespace's SerialPortInfo
            // model. The key doubles as Id, and the enum is stored by name, so RS485 becomes
            // "RS485".
            serialPort = new MetaHypervisor.Core.Entities.SerialPortInfo()
            {
                Id = key,
                Key = key,
                Type = type.ToString(),
                InitStatus = true,
            };
            await _context.SerialPortInfos.AddAsync(serialPort);
        }
        else
        {
            serialPort.Type = type.ToString();
           
        }
      
        await _context.SaveChangesAsync();
    }
    
    /// <summary>
    /// 获取所有串口
    /// </summary>
    public async Task<List<MetaHypervisor.Core.Entities.SerialPortInfo>> GetAllSerialPort()
    {
        return await _context.SerialPortInfos.ToListAsync();
    }
}
