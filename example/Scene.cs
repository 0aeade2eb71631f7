using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Battle_Royale;
using UnityEngine;

/// <summary>
/// Plays the engine's scene loading: builds the game's objects in code, gives each serialized reference a
/// child object with that component, sets the Inspector's values by field name, then activates the scene,
/// so that Boot wakes first and sets up the game.
/// </summary>
public class Scene
{
    public readonly GameObject Root = new GameObject("Scene");
    public readonly Flush Flush;
    public readonly UIGrenadeShop Shop;
    public readonly Character Character = new Character(42);

    public Scene()
    {
        Root.SetActive(false);
        var boot = Add<Boot>(Root, "Boot");
        Flush = Add<Flush>(Root, "Flush");

        Shop = Add<UIGrenadeShop>(Root, "GrenadeShop");
        foreach (GrenadeType type in Enum.GetValues<GrenadeType>())
        {
            var panel = Add<UIGrenadesPanel>(Shop.gameObject, type + "Panel");
            Set(panel, "grenadeType", type);
            Get<List<UIGrenadesPanel>>(Shop, "grenadePanels").Add(panel);
        }

        var uiRoot = Get<UIRoot>(boot, "uiRoot");
        var battle = Get<UIGrenadesBattle>(uiRoot, "grenadesBattle");
        Set(Get<UIGrenadeBattleButton>(battle, "selectedButton"), "isSelector", true);
        for (int i = 0; i < 3; i++)
        {
            Get<List<UIGrenadeBattleButton>>(battle, "buttons").Add(Add<UIGrenadeBattleButton>(battle.gameObject, "TabButton" + i));
        }

        var container = Get<GameObject>(Get<UIEquipment>(uiRoot, "equipment"), "slotGroupContainer");
        Add<UIWeaponSlotGroup>(container, "Group0");
        Add<UIWeaponSlotGroup>(container, "Group1");

        var weapons = Get<Weapons>(boot, "weapons");
        Set(weapons, "grenades", Enum.GetValues<GrenadeType>().Select(type => new GrenadeData { type = type, icon = new Sprite { name = type + "Icon" } }).ToList());
        Set(weapons, "modules", Enum.GetValues<WeaponModule>().Select(module => new WeaponModuleData { module = module, icon = new Sprite { name = module + "Icon" } }).ToList());

        Root.SetActive(true);
        Boot.NetGame.SelfPlayer = new Player(Character);
    }

    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return (T)Add(parent, name, typeof(T));
    }

    /// <summary>
    /// A child object of that type; a component's empty serialized references get children of their own,
    /// and its lists start empty, as the engine's loading leaves them.
    /// </summary>
    private static object Add(GameObject parent, string name, Type type)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        if (type == typeof(GameObject) || type == typeof(Transform))
        {
            return type == typeof(GameObject) ? child : child.transform;
        }

        var component = child.AddComponent(type);
        foreach (var field in Fields(type).Where(field => field.IsDefined(typeof(SerializeField)) && field.GetValue(component) == null))
        {
            bool isList = typeof(IList).IsAssignableFrom(field.FieldType);
            field.SetValue(component, isList ? Activator.CreateInstance(field.FieldType) : Add(child, field.Name, field.FieldType));
        }

        return component;
    }

    private static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (; type != null; type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                yield return field;
            }
        }
    }

    public static T Get<T>(object owner, string field)
    {
        return (T)Fields(owner.GetType()).First(f => f.Name == field).GetValue(owner);
    }

    public static void Set(object owner, string field, object value)
    {
        Fields(owner.GetType()).First(f => f.Name == field).SetValue(owner, value);
    }

    public static string Text(object owner, string field)
    {
        return Get<UnityEngine.UI.Text>(owner, field).text;
    }

    /// <summary>
    /// A pointer click on the object that the field refers to.
    /// </summary>
    public static void Click(object owner, string field)
    {
        Engine.Click(Get<Component>(owner, field).gameObject);
    }
}
