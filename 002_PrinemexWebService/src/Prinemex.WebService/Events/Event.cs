/*
 * Extends an event identifier with a database ID, a description and WMEventFlags flags.
 */
using System;
using PRINEMEXLib;

namespace Prinemex.WebService.Events
{
    public class Event : EventIdentifier
    {
        public Int64 DbId { get; set; }
        public String Description { get; set; }
        public WMEventFlags Flags { get; set; }
    }
}
