/*
 * Holds a batch of unit positions for one project in a tenant; each entry gives a unit's vendor
 * connection, name and type, online state, last-seen time, coordinates and vendor link.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Insights;

public class UnitsLocationsUpdate
{
    public string TenantUniqueId { get; set; }
    public string ProjectExternalId { get; set; }
    public List<UnitLocationUpdate> UnitsLocations { get; set; }
}

public class UnitLocationUpdate
{
    public string VendorConnectionId { get; set; }
    public string UnitName { get; set; }
    public string UnitType { get; set; }
    public DateTime LastSeen { get; set; }
    public bool IsOnline { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public double Altitude { get; set; }
    public string VendorUnitUrl { get; set; }
    public string ReferenceModel { get; set; }
}
