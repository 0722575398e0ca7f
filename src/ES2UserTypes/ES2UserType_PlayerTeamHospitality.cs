/*
 * Round-trips PlayerTeamHospitality through Easy Save 2 as a single int,
 * monthExpectationForReceivingPart.
 */
using TaldeNix.GALMELIA.Data;

public class ES2UserType_PlayerTeamHospitality : ES2Type
{
    public ES2UserType_PlayerTeamHospitality() : base(typeof(PlayerTeamHospitality))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        PlayerTeamHospitality hospitality = (PlayerTeamHospitality)obj;
        writer.Write<int>(hospitality.monthExpectationForReceivingPart);
    }

    public override object Read(ES2Reader reader)
    {
        // Creates a fresh object with new and fills it through the overload below, which sets only
        // that one field, so any other state keeps its constructor default.
        PlayerTeamHospitality hospitality = new PlayerTeamHospitality();
        Read(reader, hospitality);
        return hospitality;
    }

    public override void Read(ES2Reader reader, object target)
    {
        PlayerTeamHospitality hospitality = (PlayerTeamHospitality)target;
        hospitality.monthExpectationForReceivingPart = reader.Read<int>();
    }
}
