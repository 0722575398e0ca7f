/*
 * Writes a CrewChiefStatistics as three ints (season wins, all-time wins, championships) and reads
 * them back in that order into a new or supplied instance.
 */
using TaldeNix.GALMELIA.Behaviours.Managers;

public class ES2UserType_CrewChiefStatistics : ES2Type
{
    public ES2UserType_CrewChiefStatistics() : base(typeof(CrewChiefStatistics))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        CrewChiefStatistics statistics = (CrewChiefStatistics)obj;
        writer.Write<int>(statistics.CurrentSeasonRaceWins);
        writer.Write<int>(statistics.AllTimeRaceWins);
        writer.Write<int>(statistics.ChampionshipsWon);
    }

    /// <summary>
    /// Used when the caller has no existing object: it allocates one with new and delegates to the
    /// overload below, so both read paths share one field order.
    /// </summary>
    public override object Read(ES2Reader reader)
    {
        CrewChiefStatistics statistics = new CrewChiefStatistics();
        Read(reader, statistics);
        return statistics;
    }

    public override void Read(ES2Reader reader, object target)
    {
        CrewChiefStatistics statistics = (CrewChiefStatistics)target;
        statistics.CurrentSeasonRaceWins = reader.Read<int>();
        statistics.AllTimeRaceWins = reader.Read<int>();
        statistics.ChampionshipsWon = reader.Read<int>();
    }
}
