/*
 * Holds the caravan id counter and the trade and outpost DTO repositories, reading and writing
 * them together against the save data.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Caravan
{
    public class CaravanRepository : ICaravanRepository
    {
		/// <summary>
		/// Persisted with the save so ids stay unique after loading; RemoveAll leaves it untouched.
		/// </summary>
		public int NextId { get; set; } = 1;
		public ITradeCaravanRepository TradeCaravans { get; } = new TradeCaravanRepository();
		public IOutpostCaravanRepository OutpostCaravans { get; } = new OutpostCaravanRepository();

		public void Read(GameData data)
		{
			NextId = data.caravans.nextId;
			TradeCaravans.Read(data);
			OutpostCaravans.Read(data);
		}

		public void Write(GameData data)
		{
			data.caravans.nextId = NextId;
			TradeCaravans.Write(data);
			OutpostCaravans.Write(data);
		}
		
		public void RemoveAll()
		{
			TradeCaravans.RemoveAll();
			OutpostCaravans.RemoveAll();
		}
    }
}
