/*
 * Holds grenade and module data as Inspector lists and finds the entry for a type by linear
 * search.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
    [Serializable]
    public class GrenadeData
    {
        public GrenadeType type;
        public Sprite icon;
    }

    [Serializable]
    public class WeaponModuleData
    {
        public WeaponModule module;
        public Sprite icon;
    }

    /// <summary>
    /// The weapons' data as the Inspector holds it.
    /// </summary>
    public class Weapons : MonoBehaviour
    {
        [SerializeField] private List<GrenadeData> grenades = new List<GrenadeData>();
        [SerializeField] private List<WeaponModuleData> modules = new List<WeaponModuleData>();

        /// <summary>
        /// Find returns the first match, or null when the list has no entry for that type, so a
        /// missing type gives callers null.
        /// </summary>
        public GrenadeData GetGrenade(GrenadeType type)
        {
            return grenades.Find(grenade => grenade.type == type);
        }

        public WeaponModuleData GetWeaponModuleData(WeaponModule module)
        {
            return modules.Find(data => data.module == module);
        }
    }
}
