/*
 * Identifies an event by a 64-bit ID and a name.
 */
using System;

namespace Prinemex.WebService.Events
{
    public class EventIdentifier
    {
        public Int64 Id { get; set; }
        public String Name { get; set; }
    }
}
