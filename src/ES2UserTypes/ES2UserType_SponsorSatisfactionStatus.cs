/// <summary>
/// Saves and loads a SponsorSatisfactionStatus as three bools, High, Medium and Low, followed by
/// four ints. The ints are the championship position objective and reward, then the race position
/// objective and reward. Read(reader) creates a new object and fills it through Read(reader,
/// target).
/// </summary>
public class ES2UserType_SponsorSatisfactionStatus : ES2Type
{
    public ES2UserType_SponsorSatisfactionStatus() : base(typeof(SponsorSatisfactionStatus))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        SponsorSatisfactionStatus satisfaction = (SponsorSatisfactionStatus)obj;
        writer.Write<bool>(satisfaction.High);
        writer.Write<bool>(satisfaction.Medium);
        writer.Write<bool>(satisfaction.Low);
        writer.Write<int>(satisfaction.ChampionshipPositionObjective);
        writer.Write<int>(satisfaction.ChampionshipPositionReward);
        writer.Write<int>(satisfaction.RacePositionObjective);
        writer.Write<int>(satisfaction.RacePositionReward);
    }

    public override object Read(ES2Reader reader)
    {
        SponsorSatisfactionStatus satisfaction = new SponsorSatisfactionStatus();
        Read(reader, satisfaction);
        return satisfaction;
    }

    public override void Read(ES2Reader reader, object target)
    {
        SponsorSatisfactionStatus satisfaction = (SponsorSatisfactionStatus)target;
        satisfaction.High = reader.Read<bool>();
        satisfaction.Medium = reader.Read<bool>();
        satisfaction.Low = reader.Read<bool>();
        // The four ints share a type, so order alone keeps them apart. Swapping the two
        // championship lines would load a saved reward of 5000 as the objective.
        satisfaction.ChampionshipPositionObjective = reader.Read<int>();
        satisfaction.ChampionshipPositionReward = reader.Read<int>();
        satisfaction.RacePositionObjective = reader.Read<int>();
        satisfaction.RacePositionReward = reader.Read<int>();
    }
}
