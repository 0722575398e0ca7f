/*
 * Saves and loads a CrewChiefData. The Unity properties useGUILayout, enabled, tag, name and
 * hideFlags come first. Then come seven nested parts, Information, Characteristics, Traits,
 * Statistics, ContractStatus, HealthStatus and MoraleStatus, each passed under its own type.
 * Read(reader) gets its target from GetOrCreate rather than new and fills it with the targeted
 * Read.
 */
using UnityEngine;

public class ES2UserType_CrewChiefData : ES2Type
{
    public ES2UserType_CrewChiefData() : base(typeof(CrewChiefData))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        CrewChiefData crewChief = (CrewChiefData)obj;
        writer.Write<bool>(crewChief.useGUILayout);
        writer.Write<bool>(crewChief.enabled);
        writer.Write<string>(crewChief.tag);
        writer.Write<string>(crewChief.name);
        writer.Write<HideFlags>(crewChief.hideFlags);
        writer.Write<CrewChiefInformation>(crewChief.Information);
        writer.Write<CrewChiefCharacteristics>(crewChief.Characteristics);
        // Traits comes before Statistics here, the reverse of the bike handler's order. The
        // targeted Read must follow this file's order, not the bike's.
        writer.Write<CrewChiefTraits>(crewChief.Traits);
        writer.Write<CrewChiefStatistics>(crewChief.Statistics);
        writer.Write<CrewChiefContractStatus>(crewChief.ContractStatus);
        writer.Write<CrewChiefHealthStatus>(crewChief.HealthStatus);
        writer.Write<CrewChiefMoraleStatus>(crewChief.MoraleStatus);
    }

    public override object Read(ES2Reader reader)
    {
        // GetOrCreate is the base's helper. Even so, every nested part below is replaced by the
        // value the reader returns, not merged into what the target held.
        CrewChiefData crewChief = GetOrCreate<CrewChiefData>();
        Read(reader, crewChief);
        return crewChief;
    }

    public override void Read(ES2Reader reader, object target)
    {
        CrewChiefData crewChief = (CrewChiefData)target;
        crewChief.useGUILayout = reader.Read<bool>();
        crewChief.enabled = reader.Read<bool>();
        crewChief.tag = reader.Read<string>();
        crewChief.name = reader.Read<string>();
        crewChief.hideFlags = reader.Read<HideFlags>();
        crewChief.Information = reader.Read<CrewChiefInformation>();
        crewChief.Characteristics = reader.Read<CrewChiefCharacteristics>();
        crewChief.Traits = reader.Read<CrewChiefTraits>();
        crewChief.Statistics = reader.Read<CrewChiefStatistics>();
        crewChief.ContractStatus = reader.Read<CrewChiefContractStatus>();
        crewChief.HealthStatus = reader.Read<CrewChiefHealthStatus>();
        crewChief.MoraleStatus = reader.Read<CrewChiefMoraleStatus>();
    }
}
