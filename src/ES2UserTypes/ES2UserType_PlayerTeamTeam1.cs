/*
 * Serializes PlayerTeamTeam1, the state of the first team slot: rider, bike and crew chief with
 * their hired flags and contract durations, mechanics level, team score, and, for each of three
 * part categories (CEN, CEX, TSP), an order state, a monthly cooldown, a monthly obsolescence
 * count and three PartData references labelled available, stored and equipped. Rider, bike, crew
 * chief and part objects are written through the writer's generic Write, so their layouts come
 * from the serializers registered for those types. Read follows Write field for field, and the
 * parameterless Read creates the object with new and delegates.
 */
using TaldeNix.GALMELIA;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Data;

public class ES2UserType_PlayerTeamTeam1 : ES2Type
{
    public ES2UserType_PlayerTeamTeam1() : base(typeof(PlayerTeamTeam1))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        PlayerTeamTeam1 team = (PlayerTeamTeam1)obj;
        // Rider, bike and crew chief are each followed at once by a hired flag, and rider and crew
        // chief also by a contract duration, so these three entries differ in length.
        writer.Write<RiderData>(team.Rider1);
        writer.Write<bool>(team.Rider1Hired);
        writer.Write<int>(team.Rider1ContractDuration);
        writer.Write<BikeData>(team.Bike1);
        writer.Write<bool>(team.Bike1Hired);
        writer.Write<CrewChiefData>(team.CrewChief1);
        writer.Write<bool>(team.CrewChief1Hired);
        writer.Write<int>(team.CrewChief1ContractDuration);
        writer.Write<int>(team.Mechanics1Level);
        writer.Write<int>(team.Team1Score);
        // Status and cooldown alternate per part category, CEN then CEX then TSP, while the three
        // obsolescence values that follow are grouped together. Read must reproduce this mixed
        // ordering.
        writer.Write<OrderPartState>(team.Bike1CENPartStatus);
        writer.Write<int>(team.Bike1CENCurrentMonthCooldown);
        writer.Write<OrderPartState>(team.Bike1CEXPartStatus);
        writer.Write<int>(team.Bike1CEXCurrentMonthCooldown);
        writer.Write<OrderPartState>(team.Bike1TSPPartStatus);
        writer.Write<int>(team.Bike1TSPCurrentMonthCooldown);
        writer.Write<int>(team.Bike1CENCurrentMonthObsolescence);
        writer.Write<int>(team.Bike1CEXCurrentMonthObsolescence);
        writer.Write<int>(team.Bike1TSPCurrentMonthObsolescence);
        // The nine PartData entries go category by category, each as available, stored and
        // equipped. Each is saved through the PartData serializer, whose Read obtains the
        // component with GetOrCreate.
        writer.Write<Data.PartData>(team.Bike1AvailableCENPart);
        writer.Write<Data.PartData>(team.Bike1StoredCENPart);
        writer.Write<Data.PartData>(team.Bike1EquipedCENPart);
        writer.Write<Data.PartData>(team.Bike1AvailableCEXPart);
        writer.Write<Data.PartData>(team.Bike1StoredCEXPart);
        writer.Write<Data.PartData>(team.Bike1EquipedCEXPart);
        writer.Write<Data.PartData>(team.Bike1AvailableTSPPart);
        writer.Write<Data.PartData>(team.Bike1StoredTSPPart);
        writer.Write<Data.PartData>(team.Bike1EquipedTSPPart);
    }

    public override object Read(ES2Reader reader)
    {
        PlayerTeamTeam1 team = new PlayerTeamTeam1();
        Read(reader, team);
        return team;
    }

    public override void Read(ES2Reader reader, object target)
    {
        PlayerTeamTeam1 team = (PlayerTeamTeam1)target;
        team.Rider1 = reader.Read<RiderData>();
        team.Rider1Hired = reader.Read<bool>();
        team.Rider1ContractDuration = reader.Read<int>();
        team.Bike1 = reader.Read<BikeData>();
        team.Bike1Hired = reader.Read<bool>();
        team.CrewChief1 = reader.Read<CrewChiefData>();
        team.CrewChief1Hired = reader.Read<bool>();
        team.CrewChief1ContractDuration = reader.Read<int>();
        team.Mechanics1Level = reader.Read<int>();
        team.Team1Score = reader.Read<int>();
        team.Bike1CENPartStatus = reader.Read<OrderPartState>();
        team.Bike1CENCurrentMonthCooldown = reader.Read<int>();
        team.Bike1CEXPartStatus = reader.Read<OrderPartState>();
        team.Bike1CEXCurrentMonthCooldown = reader.Read<int>();
        team.Bike1TSPPartStatus = reader.Read<OrderPartState>();
        team.Bike1TSPCurrentMonthCooldown = reader.Read<int>();
        team.Bike1CENCurrentMonthObsolescence = reader.Read<int>();
        team.Bike1CEXCurrentMonthObsolescence = reader.Read<int>();
        team.Bike1TSPCurrentMonthObsolescence = reader.Read<int>();
        team.Bike1AvailableCENPart = reader.Read<Data.PartData>();
        team.Bike1StoredCENPart = reader.Read<Data.PartData>();
        team.Bike1EquipedCENPart = reader.Read<Data.PartData>();
        team.Bike1AvailableCEXPart = reader.Read<Data.PartData>();
        team.Bike1StoredCEXPart = reader.Read<Data.PartData>();
        team.Bike1EquipedCEXPart = reader.Read<Data.PartData>();
        team.Bike1AvailableTSPPart = reader.Read<Data.PartData>();
        team.Bike1StoredTSPPart = reader.Read<Data.PartData>();
        team.Bike1EquipedTSPPart = reader.Read<Data.PartData>();
    }
}
