/*
 * Saves and loads a SponsorData as eight values. The Unity properties useGUILayout, enabled, tag,
 * name and hideFlags come first, then Information, ContractStatus and SatisfactionStatus, each
 * passed under its own type. Read(reader) gets its target from GetOrCreate instead of new and
 * fills it with the targeted Read in the same order.
 */
using UnityEngine;

public class ES2UserType_SponsorData : ES2Type
{
    public ES2UserType_SponsorData() : base(typeof(SponsorData))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        SponsorData sponsor = (SponsorData)obj;
        writer.Write<bool>(sponsor.useGUILayout);
        writer.Write<bool>(sponsor.enabled);
        writer.Write<string>(sponsor.tag);
        writer.Write<string>(sponsor.name);
        writer.Write<HideFlags>(sponsor.hideFlags);
        writer.Write<SponsorInformation>(sponsor.Information);
        writer.Write<SponsorContractStatus>(sponsor.ContractStatus);
        writer.Write<SponsorSatisfactionStatus>(sponsor.SatisfactionStatus);
    }

    public override object Read(ES2Reader reader)
    {
        SponsorData sponsor = GetOrCreate<SponsorData>();
        Read(reader, sponsor);
        return sponsor;
    }

    public override void Read(ES2Reader reader, object target)
    {
        SponsorData sponsor = (SponsorData)target;
        sponsor.useGUILayout = reader.Read<bool>();
        sponsor.enabled = reader.Read<bool>();
        sponsor.tag = reader.Read<string>();
        sponsor.name = reader.Read<string>();
        sponsor.hideFlags = reader.Read<HideFlags>();
        // Each nested part is replaced by the value the reader returns, so whatever Information
        // the target already held is not kept.
        sponsor.Information = reader.Read<SponsorInformation>();
        sponsor.ContractStatus = reader.Read<SponsorContractStatus>();
        sponsor.SatisfactionStatus = reader.Read<SponsorSatisfactionStatus>();
    }
}
