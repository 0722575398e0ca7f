/*
 * Serializes Data.PartData, a Unity MonoBehaviour as its useGUILayout, enabled, tag, name and
 * hideFlags members show, followed by its part rarity, type and type string. The component state
 * comes first and the part fields after, and Read mirrors that order.
 */
using TaldeNix.GALMELIA;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;

public class ES2UserType_DataPartData : ES2Type
{
    public ES2UserType_DataPartData() : base(typeof(Data.PartData))
    {
    }

    public override void Write(object obj, ES2Writer writer)
    {
        Data.PartData part = (Data.PartData)obj;
        writer.Write<bool>(part.useGUILayout);
        writer.Write<bool>(part.enabled);
        writer.Write<string>(part.tag);
        writer.Write<string>(part.name);
        writer.Write<HideFlags>(part.hideFlags);
        writer.Write<OrderPartsManager.PartRarity>(part.PartRarity);
        writer.Write<OrderPartsManager.PartType>(part.PartType);
        // PartTypeString is stored alongside the PartType enum, so both come back exactly as saved
        // rather than one being derived from the other.
        writer.Write<string>(part.PartTypeString);
    }

    public override object Read(ES2Reader reader)
    {
        // GetOrCreate is used instead of new because a MonoBehaviour cannot be constructed
        // directly; the returned component is then filled in place.
        Data.PartData part = GetOrCreate<Data.PartData>();
        Read(reader, part);
        return part;
    }

    public override void Read(ES2Reader reader, object target)
    {
        Data.PartData part = (Data.PartData)target;
        part.useGUILayout = reader.Read<bool>();
        part.enabled = reader.Read<bool>();
        part.tag = reader.Read<string>();
        part.name = reader.Read<string>();
        part.hideFlags = reader.Read<HideFlags>();
        part.PartRarity = reader.Read<OrderPartsManager.PartRarity>();
        part.PartType = reader.Read<OrderPartsManager.PartType>();
        part.PartTypeString = reader.Read<string>();
    }
}
