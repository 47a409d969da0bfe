/*
 * Stores the push settings for a message type: in-station delivery, email delivery and the push
 * cycle.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Entities;

public class MesPushConfig
{
    
    public int Id { get; set; }
    
    
    public MesType MesType { get; set; }
    
    public bool  IsInStation { get; set; }
    
    public bool IsEmail { get; set; }
    public MesPushCycle Cycle { get; set; }
    
    public DateTime CreateTime { get; set; }
    
    public DateTime? UpdateTime { get; set; }
    
    public MesPushConfig(int id, MesType mesType, bool isInStation, bool isEmail, MesPushCycle cycle )
    {
        this.Id = id;
        this.MesType = mesType;
        this.IsInStation = isInStation;
        this.IsEmail = isEmail;
        this.Cycle = cycle;
        // Only CreateTime is stamped here, from the local clock; UpdateTime stays null.
        CreateTime = DateTime.Now;
       
    }
}
