/*
 * Reads a named value from one fixed key under HKEY_LOCAL_MACHINE in the 64-bit registry view and
 * returns it as text, or an empty string when the value is absent. Oku and Oku2 do exactly the
 * same steps.
 */
using Microsoft.Win32;


namespace Valrinor.Temel.Service.Araclar {
    public static class RegeditHelper {
        public static string Oku( string Alan ) {
            RegistryKey registry = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry64 );
            // CreateSubKey opens the key, or creates it if it is missing, so the process needs
            // write access to the hive even though this only reads.
            using (RegistryKey regSubKey = registry.CreateSubKey( @"SOFTWARE\SelteRia\Valrinor" )) {
                if (regSubKey.GetValue(  Alan ) != null) {
                    return regSubKey.GetValue( Alan ).ToString();
                }
            }
            return "";
        }

        public static string Oku2( string Alan )
         {
            RegistryKey registry = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry64 );
            using (RegistryKey regSubKey = registry.CreateSubKey( @"SOFTWARE\SelteRia\Valrinor" ))
            {
                if (regSubKey.GetValue(  Alan ) != null)
                {
                    return regSubKey.GetValue( Alan ).ToString();
                }
            }
            return "";
        }
    }
}
