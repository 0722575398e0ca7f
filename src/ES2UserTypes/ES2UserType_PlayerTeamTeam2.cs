/*
 * Serializes PlayerTeamTeam2, the second team slot, with a layout parallel to PlayerTeamTeam1
 * field for field but using the 2-suffixed members: rider, bike and crew chief with hired flags
 * and contract terms, mechanics level and team score, then order state, cooldown and obsolescence
 * for CEN, CEX and TSP, and finally nine PartData slots. Because it is a separate ES2Type, its
 * stream order can change without touching Team1's, yet PlayerTeamData writes the two one after
 * the other. The two-argument Read overwrites every field of the target in the order Write emits
 * them.
 */
using TaldeNix.GALMELIA;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Data;

public class ES2UserType_PlayerTeamTeam2 : ES2Type
{
    public ES2UserType_PlayerTeamTeam2() : base(typeof(PlayerTeamTeam2))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        PlayerTeamTeam2 team = (PlayerTeamTeam2)obj;
        // The nested RiderData, BikeData and CrewChiefData go to the writer's generic Write, so
        // any change to their own serializers also shifts everything that follows here.
        writer.Write<RiderData>(team.Rider2);
        writer.Write<bool>(team.Rider2Hired);
        writer.Write<int>(team.Rider2ContractDuration);
        writer.Write<BikeData>(team.Bike2);
        writer.Write<bool>(team.Bike2Hired);
        writer.Write<CrewChiefData>(team.CrewChief2);
        writer.Write<bool>(team.CrewChief2Hired);
        writer.Write<int>(team.CrewChief2ContractDuration);
        writer.Write<int>(team.Mechanics2Level);
        writer.Write<int>(team.Team2Score);
        // Each category contributes an OrderPartState and then an int cooldown, in CEN, CEX, TSP
        // order, and the obsolescence ints come afterward as a block of three.
        writer.Write<OrderPartState>(team.Bike2CENPartStatus);
        writer.Write<int>(team.Bike2CENCurrentMonthCooldown);
        writer.Write<OrderPartState>(team.Bike2CEXPartStatus);
        writer.Write<int>(team.Bike2CEXCurrentMonthCooldown);
        writer.Write<OrderPartState>(team.Bike2TSPPartStatus);
        writer.Write<int>(team.Bike2TSPCurrentMonthCooldown);
        writer.Write<int>(team.Bike2CENCurrentMonthObsolescence);
        writer.Write<int>(team.Bike2CEXCurrentMonthObsolescence);
        writer.Write<int>(team.Bike2TSPCurrentMonthObsolescence);
        writer.Write<Data.PartData>(team.Bike2AvailableCENPart);
        writer.Write<Data.PartData>(team.Bike2StoredCENPart);
        writer.Write<Data.PartData>(team.Bike2EquipedCENPart);
        writer.Write<Data.PartData>(team.Bike2AvailableCEXPart);
        writer.Write<Data.PartData>(team.Bike2StoredCEXPart);
        writer.Write<Data.PartData>(team.Bike2EquipedCEXPart);
        writer.Write<Data.PartData>(team.Bike2AvailableTSPPart);
        writer.Write<Data.PartData>(team.Bike2StoredTSPPart);
        writer.Write<Data.PartData>(team.Bike2EquipedTSPPart);
    }

    public override object Read(ES2Reader reader)
    {
        // Created with new and then populated by the overload below, and the part references
        // inside are restored through their own serializer.
        PlayerTeamTeam2 team = new PlayerTeamTeam2();
        Read(reader, team);
        return team;
    }

    public override void Read(ES2Reader reader, object target)
    {
        PlayerTeamTeam2 team = (PlayerTeamTeam2)target;
        team.Rider2 = reader.Read<RiderData>();
        team.Rider2Hired = reader.Read<bool>();
        team.Rider2ContractDuration = reader.Read<int>();
        team.Bike2 = reader.Read<BikeData>();
        team.Bike2Hired = reader.Read<bool>();
        team.CrewChief2 = reader.Read<CrewChiefData>();
        team.CrewChief2Hired = reader.Read<bool>();
        team.CrewChief2ContractDuration = reader.Read<int>();
        team.Mechanics2Level = reader.Read<int>();
        team.Team2Score = reader.Read<int>();
        team.Bike2CENPartStatus = reader.Read<OrderPartState>();
        team.Bike2CENCurrentMonthCooldown = reader.Read<int>();
        team.Bike2CEXPartStatus = reader.Read<OrderPartState>();
        team.Bike2CEXCurrentMonthCooldown = reader.Read<int>();
        team.Bike2TSPPartStatus = reader.Read<OrderPartState>();
        team.Bike2TSPCurrentMonthCooldown = reader.Read<int>();
        team.Bike2CENCurrentMonthObsolescence = reader.Read<int>();
        team.Bike2CEXCurrentMonthObsolescence = reader.Read<int>();
        team.Bike2TSPCurrentMonthObsolescence = reader.Read<int>();
        // Part slots are restored as available, stored and equipped for CEN, then CEX, then TSP,
        // nine reads in all, each replacing the reference held on the target.
        team.Bike2AvailableCENPart = reader.Read<Data.PartData>();
        team.Bike2StoredCENPart = reader.Read<Data.PartData>();
        team.Bike2EquipedCENPart = reader.Read<Data.PartData>();
        team.Bike2AvailableCEXPart = reader.Read<Data.PartData>();
        team.Bike2StoredCEXPart = reader.Read<Data.PartData>();
        team.Bike2EquipedCEXPart = reader.Read<Data.PartData>();
        team.Bike2AvailableTSPPart = reader.Read<Data.PartData>();
        team.Bike2StoredTSPPart = reader.Read<Data.PartData>();
        team.Bike2EquipedTSPPart = reader.Read<Data.PartData>();
    }
}
