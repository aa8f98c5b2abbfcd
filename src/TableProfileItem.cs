/*
 * Copies a stored profile record into a packet: the two source fields go in directly, and the
 * DataPacket field is parsed and its contents imported.
 */
using Library;
using DataNetModule;

namespace DataNetUtil
{
    public class TableProfileItem
    {
        public static void Pull(Packet p, TableBasic t)
        {
            Pull(p, ModuleData.FromTable(t));
        }

        public static void Pull(Packet p, ModuleData d)
        {
            p["SourceTable"] = (string)d.GetField("SourceTable");
            p["SourceGuid"] = (string)d.GetField("SourceGuid");

            Packet packet_data = new Packet();
            // The stored string is read as markup rooted at an element named Packet.
            packet_data.MarkupIn((string)d.GetField("DataPacket"), "Packet");
            p.Import(packet_data);
        }
    }
}
