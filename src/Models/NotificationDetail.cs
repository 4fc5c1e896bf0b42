/*
 * Records one notification for one user. SentUtc and ReadUtc are nullable timestamps kept next to
 * the SentCount and ReadCount counters, and IsNotSendAgain is a per-user flag.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class NotificationDetail {
    public int  Id  { get; set; } 
    public int  NotificationId  { get; set; } 
    public int  UserId  { get; set; } 
    public DateTime  CreatedUtc  { get; set; } 
    public DateTime?  SentUtc  { get; set; } 
    public int  SentCount  { get; set; } 
    public DateTime?  ReadUtc  { get; set; } 
    public int  ReadCount  { get; set; } 
    public bool  IsNotSendAgain  { get; set; } 
    public virtual Notification  Notification { get; set; }
    public virtual User  User { get; set; }
}
