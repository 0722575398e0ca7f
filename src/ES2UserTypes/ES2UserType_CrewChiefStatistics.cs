using TaldeNix.GALMELIA.Behaviours.Managers;

public class ES2UserType_CrewChiefStatistics : ES2Type
{
    public ES2UserType_CrewChiefStatistics() : base(typeof(RosterManager.CrewChiefStatistics))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        RosterManager.CrewChiefStatistics statistics = (RosterManager.CrewChiefStatistics)obj;
        writer.Write<int>(statistics.CurrentSeasonRaceWins);
        writer.Write<int>(statistics.AllTimeRaceWins);
        writer.Write<int>(statistics.ChampionshipsWon);
    }

    public override object Read(ES2Reader reader)
    {
        RosterManager.CrewChiefStatistics statistics = new RosterManager.CrewChiefStatistics();
        Read(reader, (object)statistics);
        return statistics;
    }

    public override void Read(ES2Reader reader, object target)
    {
        RosterManager.CrewChiefStatistics statistics = (RosterManager.CrewChiefStatistics)target;
        statistics.CurrentSeasonRaceWins = reader.Read<int>();
        statistics.AllTimeRaceWins = reader.Read<int>();
        statistics.ChampionshipsWon = reader.Read<int>();
    }
}
