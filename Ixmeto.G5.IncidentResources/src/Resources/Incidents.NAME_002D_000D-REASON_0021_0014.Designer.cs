namespace Ixmeto.G5.IncidentResources.Resources {
    internal partial class Incidents {
        
        internal static string INCIDENT_NAME_002D_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_001B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_001C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002E_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002E_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002F_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002F_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_001B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_001C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0030_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0030_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0031_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0031_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0031_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0031_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0031_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0031_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0031_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0031_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0031_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0031_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0032_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0032_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0033_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0033_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0033_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0033_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0033_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0033_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0034_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0034_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0034_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0034_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0034_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0034_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0034_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0034_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0034_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0034_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0035_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0035_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0035_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0035_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0035_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0035_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0035_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0035_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_000A {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_000B {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_000C {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_000E {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_000F {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0000_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0000_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_000A {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0001_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0001_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0003_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0003_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0003_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0003_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0003_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0003_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0003_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0003_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0003_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0003_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0003_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0003_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0003_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0003_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0003_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0003_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_000A {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_000B {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_000C {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_000E {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_000F {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0004_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0004_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0006_000A {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0006_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0006_000B {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0006_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0006_000D {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0006_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0006_000E {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0006_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000A_02BC {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000A_02BC", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000B_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000B_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000B_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000B_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000B_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000B_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000B_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000B_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000B_001C {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000B_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000B_001E {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000B_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000E_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000E_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000E_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000E_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000E_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000E_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000E_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000E_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000E_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000E_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000E_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000E_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_000E_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_000E_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0010_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0010_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0010_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0010_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0010_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0010_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0010_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0010_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0010_000A {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0010_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0010_000B {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0010_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0010_000C {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0010_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0021_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0021_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0021_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0021_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0021_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0021_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0021_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0021_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0021_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0021_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0021_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0021_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0021_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0021_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_REASON_0021_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_REASON_0021_0014", resourceCulture);
            }
        }
    }
}
