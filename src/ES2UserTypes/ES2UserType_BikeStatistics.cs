/// <summary>
/// Saves and loads a BikeStatistics through a single int, CurrentChampionshipPointsInt.
/// Read(reader) creates a new object and the targeted Read fills that one field, so any field not
/// listed here is not saved.
/// </summary>
public class ES2UserType_BikeStatistics : ES2Type
{
    public ES2UserType_BikeStatistics() : base(typeof(BikeStatistics))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        BikeStatistics statistics = (BikeStatistics)obj;
        writer.Write<int>(statistics.CurrentChampionshipPointsInt);
    }

    public override object Read(ES2Reader reader)
    {
        BikeStatistics statistics = new BikeStatistics();
        Read(reader, statistics);
        return statistics;
    }

    public override void Read(ES2Reader reader, object target)
    {
        BikeStatistics statistics = (BikeStatistics)target;
        statistics.CurrentChampionshipPointsInt = reader.Read<int>();
    }
}
