using System;
using System.Collections.Generic;
using System.Linq;

namespace ChangeFilters
{
    /// <summary>
    /// The device block of Full_Block with only the input/output groups whose layer (the word
    /// before ':' in each '\'-separated group) is among the ticked types; a side left with no group
    /// is drawn as "No".
    /// </summary>
    class Chosen : Full_Block
    {
        public void CreateBlock_Chosen(string block_name, string Sysname, string Power, string Ins, string Outs, List<string> typeofsignal, string Manufacturer, string Model, List<string> HardOptions, string manuf1, string mod1, List<string> SoftOptions, string Location, string IP_Addr, string User)
        {
            CreateBlock_Full(block_name, Sysname, Power, Only(Ins, typeofsignal), Only(Outs, typeofsignal), typeofsignal, Manufacturer, Model, HardOptions, manuf1, mod1, SoftOptions, Location, IP_Addr, User);
        }

        public static string Only(string signals, List<string> typeofsignal)
        {
            string kept = String.Join("\\", signals.Split('\\').Where(s => typeofsignal.Contains(s.Split(':')[0])));
            return kept == "" ? "No" : kept;
        }
    }
}
