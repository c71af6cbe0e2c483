namespace Ixmeto.G5.IncidentResources.Resources {
    internal partial class Incidents {

		internal static string INCIDENT_INTERNAL_0028_0004
		{
			get
			{
				return ResourceManager.GetString("INCIDENT_INTERNAL_0028_0004", resourceCulture);
			}
		}
		internal static string INCIDENT_INTERNAL_0028_0005
		{
			get
			{
				return ResourceManager.GetString("INCIDENT_INTERNAL_0028_0005", resourceCulture);
			}
		}
        
        internal static string INCIDENT_INTERNAL_0029_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_0029_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_0029_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_0029_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_0029_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_0029_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_0029_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_0029_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_0029_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_0029_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_0029_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_0029_0005", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_0029_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_0029_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0005", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002A_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_000A {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_000A", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002A_000B {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_000C {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_000D {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_000E {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_000F {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_000F", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002A_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0014", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002A_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_0019", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002A_001A {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_001B {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_001C {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_001D {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002A_001E {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_001E", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002A_001F {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002A_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_0004", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002B_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_0007", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002B_000A {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_000B {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_000C {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_000C", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002B_000E {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002B_000F {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002B_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002C_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002C_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002C_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002C_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002C_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002C_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002C_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002C_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_000A {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_000B {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002D_000C {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002D_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_000A {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_000B {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_000C {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_000D {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_000E {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_000F {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002E_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0011", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002E_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0014", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002E_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0015", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002E_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0017", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002E_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0018", resourceCulture);
            }
        }
        internal static string INCIDENT_INTERNAL_002E_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_0019", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002E_001B {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_001B", resourceCulture);
            }
        }
        internal static string INCIDENT_INTERNAL_002E_001C {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_001C", resourceCulture);
            }
        }

        internal static string INCIDENT_INTERNAL_002E_001F {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002E_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_INTERNAL_002F_000F {
            get {
                return ResourceManager.GetString("INCIDENT_INTERNAL_002F_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0005", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0000_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_000A", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0000_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_000C", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0000_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0000_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0011", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0000_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0014", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0000_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0015", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0000_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0016", resourceCulture);
            }
        }
        internal static string INCIDENT_NAME_0000_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0017", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0000_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0000_0018", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0001_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0001_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0001", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0001_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0002", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0001_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0001_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0001_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0001_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0006", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0001_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0001_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0008", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0001_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0001_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_000A", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0001_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0001_0014", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0001", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0002", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0006", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0008", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_000A", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_000F", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0014", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0003_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_001A", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_001B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_001B", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_001C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_001C", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_001D", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0003_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_001E", resourceCulture);
            }
        }
        internal static string INCIDENT_NAME_0003_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0003_001F", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0004_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0001", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0004_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0002", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0004_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_000A", resourceCulture);
            }
        }

        internal static string INCIDENT_NAME_0004_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_000B", resourceCulture);
            }
        }
    }
}
