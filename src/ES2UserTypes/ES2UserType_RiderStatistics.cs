/// <summary>
/// Saves and loads a RiderStatistics as fifteen ints. These are CurrentRacePoints, then season and
/// all-time counters for championship points, race wins, podiums, crashes, lap records and pole
/// positions, with ChampionshipsWonInt and LastSeasonCrashesInt placed between them. Read(reader)
/// makes a new object and fills it through Read(reader, target).
/// </summary>
public class ES2UserType_RiderStatistics : ES2Type
{
    public ES2UserType_RiderStatistics() : base(typeof(RiderStatistics))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        RiderStatistics statistics = (RiderStatistics)obj;
        // Every value is an int, so a misordered line reads without any type mismatch and simply
        // loads the wrong counter. The sequence here and in the targeted Read must stay identical.
        writer.Write<int>(statistics.CurrentRacePoints);
        writer.Write<int>(statistics.CurrentChampionshipPointsInt);
        writer.Write<int>(statistics.AllTimeChampionshipPointsInt);
        writer.Write<int>(statistics.CurrentSeasonRaceWinsInt);
        writer.Write<int>(statistics.AllTimeRaceWinsInt);
        writer.Write<int>(statistics.CurrentSeasonPodiumsInt);
        writer.Write<int>(statistics.AllTimePodiumsInt);
        writer.Write<int>(statistics.ChampionshipsWonInt);
        writer.Write<int>(statistics.CurrentSeasonCrashesInt);
        writer.Write<int>(statistics.LastSeasonCrashesInt);
        writer.Write<int>(statistics.AllTimeCrashesInt);
        writer.Write<int>(statistics.CurrentSeasonLapRecordsInt);
        writer.Write<int>(statistics.AllTimeLapRecordsInt);
        writer.Write<int>(statistics.CurrentSeasonPolePositionsInt);
        writer.Write<int>(statistics.AllTimePolePositionsInt);
    }

    public override object Read(ES2Reader reader)
    {
        RiderStatistics statistics = new RiderStatistics();
        Read(reader, statistics);
        return statistics;
    }

    public override void Read(ES2Reader reader, object target)
    {
        RiderStatistics statistics = (RiderStatistics)target;
        statistics.CurrentRacePoints = reader.Read<int>();
        statistics.CurrentChampionshipPointsInt = reader.Read<int>();
        statistics.AllTimeChampionshipPointsInt = reader.Read<int>();
        statistics.CurrentSeasonRaceWinsInt = reader.Read<int>();
        statistics.AllTimeRaceWinsInt = reader.Read<int>();
        statistics.CurrentSeasonPodiumsInt = reader.Read<int>();
        statistics.AllTimePodiumsInt = reader.Read<int>();
        statistics.ChampionshipsWonInt = reader.Read<int>();
        statistics.CurrentSeasonCrashesInt = reader.Read<int>();
        // The crash counters run current season, last season, then all time. Reading all time
        // before last season would move a saved all-time total of 12 into LastSeasonCrashesInt.
        statistics.LastSeasonCrashesInt = reader.Read<int>();
        statistics.AllTimeCrashesInt = reader.Read<int>();
        statistics.CurrentSeasonLapRecordsInt = reader.Read<int>();
        statistics.AllTimeLapRecordsInt = reader.Read<int>();
        statistics.CurrentSeasonPolePositionsInt = reader.Read<int>();
        statistics.AllTimePolePositionsInt = reader.Read<int>();
    }
}
