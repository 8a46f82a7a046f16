/*
 * Builds one list of named textures at start-up and hands them out by name to the rest of the
 * game. Initialize loads every asset in a fixed order, skipping duplicates and failed loads with a
 * debug-log entry, then caches the fix-me and bar entries in two static fields. GetTextureByName
 * does a linear search by exact name and, on a miss, returns whatever texture sits first in the
 * list, which is fix-me whenever that one loaded. Initialize has to run before any lookup, because
 * the list does not exist until LoadAllTextures creates it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Lidgren.Network;

namespace GALLAVO
{
    public static class TextureMgr
    {
        /// <summary>
        /// Keeps the order of successful loads; lookups scan it from the front and return the first
        /// entry whose name matches.
        /// </summary>
        private static List<Texture> textureList;
        /// <summary>
        /// Set from the fix-me entry on the first Initialize; InitDefaultTexture leaves it alone
        /// once it holds a texture.
        /// </summary>
        public static Texture2D defaultTexture;
        /// <summary>
        /// Cached from the entry named bar in the same way as defaultTexture, and only while still
        /// null.
        /// </summary>
        public static Texture2D barTexture;

        public static void Initialize()
        {
            // Must come first, because both Init calls below look names up in the list this
            // creates.
            LoadAllTextures();
            InitDefaultTexture();
            InitHealthBarTexture();
        }

        private static void LoadAllTextures()
        {
            // A fresh list on each call, so a second Initialize reloads every texture while
            // defaultTexture and barTexture keep the references taken the first time.
            textureList = new List<Texture>();
            // fix-me
            LoadTexture(null, "fix-me");
            // Sprites //
            // Projectiles 
            LoadTexture(null, "projectile-01");
            // fix-me is requested first so that, when it loads, it takes index 0 and becomes what
            // GetTextureByName returns for any unknown name; if it fails, the next texture to load
            // takes that slot.
            LoadTexture(null, "projectile-02");
            LoadTexture(null, "projectile-03");
            LoadTexture(null, "projectile-04");
            // Shields
            LoadTexture(null, "shield");
            // GetTextureByName compares names with ordinal, case-sensitive equality, so callers
            // must use these strings exactly as written, hyphens and digits included.
            LoadTexture(null, "shield-red");
            LoadTexture(null, "shield-green");
            LoadTexture(null, "shield-blue");
            LoadTexture(null, "shield-orange");
            // Spiral
            LoadTexture(null, "spiral");
            // Each colour variant is a separate entry; nothing links spiral-red to spiral, so a
            // missing variant falls back to the index-0 texture, not to its plain version.
            LoadTexture(null, "spiral-red");
            LoadTexture(null, "spiral-green");
            LoadTexture(null, "spiral-blue");
            LoadTexture(null, "spiral-yellow");
            // Ring
            LoadTexture(null, "planet-ring-1");
            // A name that fails to load is logged and left out, so every later lookup of it
            // returns the fallback texture instead of throwing.
            LoadTexture(null, "planet-ring-2");
            LoadTexture(null, "planet-ring-3");
            // Geonoid
            LoadTexture(null, "geonid-circle");
            // There is no early exit: a failed load here does not stop the remaining names from
            // loading.
            LoadTexture(null, "geonid-triangle");
            LoadTexture(null, "geonid-quad");
            // Effects //
            // Explosion
            LoadTexture(null, "explosion-01");
            // Each call first scans the whole list for a duplicate, so total loading work grows
            // with the square of the number of names, and entries further down pay for longer
            // scans.
            LoadTexture(null, "smoke-01");
            LoadTexture(null, "blastwave");
            // Impact
            LoadTexture(null, "impact-projectile-01");
            // Numbered families carry their digits in the name, so code that picks one by number
            // has to build the matching string.
            LoadTexture(null, "impact-projectile-02");
            LoadTexture(null, "impact-projectile-03");
            LoadTexture(null, "impact-projectile-04");
            // Debris
            LoadTexture(null, "debris-01");
            // The debris names use two digits: an index of 3 must become debris-03, since debris-3
            // matches nothing and returns the fallback.
            LoadTexture(null, "debris-02");
            LoadTexture(null, "debris-03");
            LoadTexture(null, "debris-04");
            LoadTexture(null, "debris-05");
            LoadTexture(null, "debris-06");
            LoadTexture(null, "debris-07");
            LoadTexture(null, "debris-08");
            // Background //
            // Nebula
            LoadTexture(null, "background-nebula-01");
            // Seven nebula entries, numbered 01 to 07; a request for background-nebula-08 has no
            // match and returns the index-0 texture.
            LoadTexture(null, "background-nebula-02");
            LoadTexture(null, "background-nebula-03");
            LoadTexture(null, "background-nebula-04");
            LoadTexture(null, "background-nebula-05");
            LoadTexture(null, "background-nebula-06");
            LoadTexture(null, "background-nebula-07");
            // Stars
            LoadTexture(null, "star-01");
            // Stars run from star-01 to star-10; formatting an int with two digits, 7 as 07 and 10
            // as 10, yields every valid key.
            LoadTexture(null, "star-02");
            LoadTexture(null, "star-03");
            LoadTexture(null, "star-04");
            LoadTexture(null, "star-05");
            LoadTexture(null, "star-06");
            LoadTexture(null, "star-07");
            LoadTexture(null, "star-08");
            LoadTexture(null, "star-09");
            LoadTexture(null, "star-10");
            // UI Icons //
            // Radar
            LoadTexture(null, "button-radar");
            // There is no per-group default: a missing blip name falls back to the single
            // list-wide index-0 texture.
            LoadTexture(null, "ui-radar-blip-cross");
            LoadTexture(null, "ui-radar-blip-square");
            LoadTexture(null, "ui-radar-blip-player");
            LoadTexture(null, "ui-radar-blip-diamond");
            // Logos                
            LoadTexture(null, "valdavia-logo");
            // Order within the list matters only for lookup scan time and for which texture ends
            // up at index 0.
            LoadTexture(null, "evo-games-logo");
            // Button - Menus
            LoadTexture(null, "icon-achievements");
            // These icon names are in alphabetical order, but lookup does not depend on it; the
            // list is scanned linearly, not searched by halves.
            LoadTexture(null, "icon-armor");
            LoadTexture(null, "icon-blob-kills");
            LoadTexture(null, "icon-buy");
            LoadTexture(null, "icon-close");
            LoadTexture(null, "icon-complete");
            LoadTexture(null, "icon-deaths");
            LoadTexture(null, "icon-down");
            LoadTexture(null, "icon-elite-kills");
            LoadTexture(null, "icon-geonoid-kills");
            LoadTexture(null, "icon-help");
            LoadTexture(null, "icon-hull");
            LoadTexture(null, "icon-items");
            LoadTexture(null, "icon-left");
            LoadTexture(null, "icon-level");
            LoadTexture(null, "icon-logoff");
            LoadTexture(null, "icon-map");
            LoadTexture(null, "icon-mission");
            LoadTexture(null, "icon-mission-available");
            LoadTexture(null, "icon-mods");
            LoadTexture(null, "icon-music");
            LoadTexture(null, "icon-neuralium");
            LoadTexture(null, "icon-options");
            LoadTexture(null, "icon-pirate-kills");
            LoadTexture(null, "icon-player-kills");
            LoadTexture(null, "icon-rank");
            LoadTexture(null, "icon-respec");
            LoadTexture(null, "icon-right");
            LoadTexture(null, "icon-shield");
            LoadTexture(null, "icon-stats");
            LoadTexture(null, "icon-teleport");
            LoadTexture(null, "icon-up");
            LoadTexture(null, "icon-weapon");
            LoadTexture(null, "icon-xindo-kills");
            LoadTexture(null, "icon-xp");
            // HUD Buttons – Interface
            LoadTexture(null, "hotbar-icon-teleport");
            // hotbar-icon-teleport and icon-teleport are distinct keys; equality compares whole
            // names, so similar names never match each other.
            LoadTexture(null, "hotbar-icon-warhead");
            LoadTexture(null, "hotbar-icon-drone");
            // Main (Splash) - Decorations
            LoadTexture(null, "label-game-title");
            // The underscores are part of these keys: decor-slanted-left would not match
            // decor-slanted_left.
            LoadTexture(null, "decor-slanted_left");
            LoadTexture(null, "decor-slanted_right");
            LoadTexture(null, "decor-button_container");
            // Main (Splash) - Buttons
            LoadTexture(null, "button-intro");
            LoadTexture(null, "button-sp");
            LoadTexture(null, "button-mp");
            LoadTexture(null, "button-options");
            LoadTexture(null, "button-credits");
            LoadTexture(null, "button-quit");
            LoadTexture(null, "button-data");
            LoadTexture(null, "button-back");
            LoadTexture(null, "button-site");
            LoadTexture(null, "button-forum");
            LoadTexture(null, "button-fb");
            LoadTexture(null, "button-server");
            // Intro - Decorations
            LoadTexture(null, "decor-intro-center");
            // Single Player
            LoadTexture(null, "decor-sp-center");
            LoadTexture(null, "button-sp-start");
            // Options Menu - Decorations
            LoadTexture(null, "decor-om-center");
            // Options Menu - Buttons
            LoadTexture(null, "button-edit");
            // The two toggle states are separate textures; a caller switches between them by name,
            // button-toggle-on or button-toggle-off.
            LoadTexture(null, "button-apply");
            LoadTexture(null, "button-toggle-off");
            LoadTexture(null, "button-toggle-on");
            LoadTexture(null, "button-arrow-left");
            LoadTexture(null, "button-arrow-right");
            LoadTexture(null, "button-slider-back");
            LoadTexture(null, "button-slider-indicator");
            // Credits - Decorations
            LoadTexture(null, "decor-credits-center");
            // Pause - Buttons
            LoadTexture(null, "button-pause");
            // Multiplayer - Decorations
            LoadTexture(null, "decor-mp-center");
            // Multiplayer - Buttons
            LoadTexture(null, "button-connect");
            LoadTexture(null, "button-refresh");
            LoadTexture(null, "button-lan");
            LoadTexture(null, "button-serverlist-next");
            LoadTexture(null, "button-serverlist-previous");
            // Data - Decorations
            LoadTexture(null, "decor-data-center");
            // Data - Buttons
            LoadTexture(null, "button-reset-data");
            // HUD - Left and Right Decorations
            LoadTexture(null, "decor-hud-left");
            LoadTexture(null, "decor-hud-right");
            // HUD – Left (Top right)
            LoadTexture(null, "button-active-weapon");
            LoadTexture(null, "button-weapon-offset");
            // HUD – Left (Under Health Bars)
            LoadTexture(null, "bar");
            // The entry just above, named bar, is what InitHealthBarTexture caches; if it fails to
            // load, barTexture receives the index-0 texture instead of null.
            LoadTexture(null, "button-logoff");
            // Log Off - Decorations
            LoadTexture(null, "decor-logoff-center");
            // Leaderboard Switch Page Buttons
            LoadTexture(null, "button-leaderboard-next");
            LoadTexture(null, "button-leaderboard-previous");
            // Squadron Invite Icon
            LoadTexture(null, "icon-squadron-invite");
            // Main Menu Decorations
            LoadTexture(null, "decor-player-stats-center");
            LoadTexture(null, "decor-ship-stats-center");
            LoadTexture(null, "decor-ship-mods-center");
            LoadTexture(null, "decor-ship-items-center");
            LoadTexture(null, "decor-mission-center");
            LoadTexture(null, "decor-starmap-center");
            LoadTexture(null, "decor-bank-center");
            LoadTexture(null, "decor-install-mods-center");
            LoadTexture(null, "decor-achievements-center");
            LoadTexture(null, "decor-weapons-center");
            LoadTexture(null, "decor-weapon-lab-center");
            LoadTexture(null, "decor-buy-ships-center");
            // Player Specific Button
            LoadTexture(null, "button-buy-1");
            LoadTexture(null, "button-buy-2");
            LoadTexture(null, "button-equip");
            LoadTexture(null, "button-mutate");
            LoadTexture(null, "button-restore");
            LoadTexture(null, "button-respec");
            // Squadron Invite Specific Buttons
            LoadTexture(null, "button-squadron-accept");
            LoadTexture(null, "button-squadron-reject");
            // Squadron Invite Decorations
            LoadTexture(null, "decor-squadron-invite");
            // Status Bar Decorations
            LoadTexture(null, "status-bar-block-armor");
            LoadTexture(null, "status-bar-block-hull");
            LoadTexture(null, "status-bar-block-shield");
            LoadTexture(null, "status-bar-block-xp");
            // Context - World Selection
            LoadTexture(null, "context-focal-point");
            // Sixteen context entries load here, each independent, and they sit in the list after
            // every entry above.
            LoadTexture(null, "context-button-slot-1");
            LoadTexture(null, "context-button-slot-2");
            LoadTexture(null, "context-button-slot-3");
            LoadTexture(null, "context-button-salvage");
            LoadTexture(null, "context-button-install");
            LoadTexture(null, "context-button-enter-gate");
            LoadTexture(null, "context-button-stay-here");
            LoadTexture(null, "context-button-cygnus-alpha");
            LoadTexture(null, "context-button-cygnus-zeta");
            LoadTexture(null, "context-button-bank");
            LoadTexture(null, "context-button-buy-ships");
            LoadTexture(null, "context-button-install-mods");
            LoadTexture(null, "context-button-repair-ship");
            LoadTexture(null, "context-button-scrap-gun");
            LoadTexture(null, "context-button-weapon-lab");
            // Deep Space Fog (volumeball)
            LoadTexture(null, "deep-space-fog");
            LoadTexture(null, "deep-space-fog-edge");
            // Chat Bubble
            LoadTexture(null, "chat-bubble");
            // Last entry loaded with a null folder; every name before this point passes null as
            // the folder to the Texture constructor.
            LoadTexture(null, "chat-bubble-corner");
            // End UI Icons

            // Achievements //
            LoadTexture("Achievement\\", "100k_DPS");
            // From here the Achievement\\ folder is passed to the Texture constructor, while the
            // duplicate check in LoadTexture is still given only the bare name.
            LoadTexture("Achievement\\", "100k_DPS_Null");
            LoadTexture("Achievement\\", "Alien_10");
            LoadTexture("Achievement\\", "Alien_100");
            LoadTexture("Achievement\\", "Alien_1000");
            LoadTexture("Achievement\\", "Alien_10000");
            LoadTexture("Achievement\\", "Alien_Null");
            LoadTexture("Achievement\\", "Arenawin");
            LoadTexture("Achievement\\", "Arenawin_Null");
            LoadTexture("Achievement\\", "Blob_1");
            LoadTexture("Achievement\\", "Blob_10");
            LoadTexture("Achievement\\", "Blob_100");
            LoadTexture("Achievement\\", "Blob_1000");
            LoadTexture("Achievement\\", "Blob_Null");
            LoadTexture("Achievement\\", "Buddy");
            LoadTexture("Achievement\\", "Buddy_Null");
            LoadTexture("Achievement\\", "Bumper");
            LoadTexture("Achievement\\", "Bumper_Null");
            LoadTexture("Achievement\\", "Credits_100k");
            LoadTexture("Achievement\\", "Credits_1000k");
            LoadTexture("Achievement\\", "Credits_10000k");
            LoadTexture("Achievement\\", "Credits_100000k");
            LoadTexture("Achievement\\", "Credits_Null");
            LoadTexture("Achievement\\", "Deaths_10");
            LoadTexture("Achievement\\", "Deaths_100");
            LoadTexture("Achievement\\", "Deaths_1000");
            LoadTexture("Achievement\\", "Deaths_Null");
            LoadTexture("Achievement\\", "Denied");
            LoadTexture("Achievement\\", "Denied_Null");
            LoadTexture("Achievement\\", "Double");
            LoadTexture("Achievement\\", "Double_Null");
            // A failed load in this folder is logged under the bare name alone, so the log line
            // does not show which folder was used.
            LoadTexture("Achievement\\", "Elite_1");
            LoadTexture("Achievement\\", "Elite_10");
            LoadTexture("Achievement\\", "Elite_100");
            LoadTexture("Achievement\\", "Elite_1000");
            LoadTexture("Achievement\\", "Elite_Null");
            LoadTexture("Achievement\\", "Enter_Pvp");
            LoadTexture("Achievement\\", "Enter_Pvp_Null");
            LoadTexture("Achievement\\", "Fillsquad");
            LoadTexture("Achievement\\", "Fillsquad_Null");
            LoadTexture("Achievement\\", "Fitness");
            LoadTexture("Achievement\\", "Fitness_Null");
            LoadTexture("Achievement\\", "Gank");
            LoadTexture("Achievement\\", "Gank_Null");
            LoadTexture("Achievement\\", "Geonoid_1");
            LoadTexture("Achievement\\", "Geonoid_10");
            LoadTexture("Achievement\\", "Geonoid_100");
            LoadTexture("Achievement\\", "Geonoid_1000");
            LoadTexture("Achievement\\", "Geonoid_Null");
            LoadTexture("Achievement\\", "Ghost");
            LoadTexture("Achievement\\", "Ghost_Null");
            LoadTexture("Achievement\\", "Half_Max_Level");
            LoadTexture("Achievement\\", "Half_Max_Level_Null");
            LoadTexture("Achievement\\", "Invasion");
            LoadTexture("Achievement\\", "Invasion_Null");
            LoadTexture("Achievement\\", "Level_1000_Kill");
            LoadTexture("Achievement\\", "Level_1000_Kill_Null");
            LoadTexture("Achievement\\", "Max_Level");
            LoadTexture("Achievement\\", "Max_Level_Null");
            LoadTexture("Achievement\\", "Max_Rank");
            LoadTexture("Achievement\\", "Max_Rank_Null");
            LoadTexture("Achievement\\", "Pass_100");
            LoadTexture("Achievement\\", "Pass_1000");
            LoadTexture("Achievement\\", "Pass_10000");
            LoadTexture("Achievement\\", "Pass_Null");
            LoadTexture("Achievement\\", "Pesky");
            LoadTexture("Achievement\\", "Pesky_Null");
            LoadTexture("Achievement\\", "Pirate_10");
            LoadTexture("Achievement\\", "Pirate_100");
            LoadTexture("Achievement\\", "Pirate_1000");
            LoadTexture("Achievement\\", "Pirate_10000");
            LoadTexture("Achievement\\", "Pirate_Null");
            LoadTexture("Achievement\\", "Player_1");
            LoadTexture("Achievement\\", "Player_10");
            LoadTexture("Achievement\\", "Player_100");
            LoadTexture("Achievement\\", "Player_1000");
            LoadTexture("Achievement\\", "Player_Null");
            LoadTexture("Achievement\\", "Scientist");
            LoadTexture("Achievement\\", "Scientist_Null");
            LoadTexture("Achievement\\", "Shots_1000");
            LoadTexture("Achievement\\", "Shots_10000");
            LoadTexture("Achievement\\", "Shots_100000");
            LoadTexture("Achievement\\", "Shots_1000000");
            LoadTexture("Achievement\\", "Shots_Null");
            LoadTexture("Achievement\\", "Virus");
            LoadTexture("Achievement\\", "Virus_Null");
            LoadTexture("Achievement\\", "Weapons_10");
            LoadTexture("Achievement\\", "Weapons_100");
            LoadTexture("Achievement\\", "Weapons_1000");
            // Ninety achievement entries close the list, so each lookup for one of them scans past
            // every earlier entry before reaching its match.
            LoadTexture("Achievement\\", "Weapons_Null");
            // End Achievements
        }

        /// <summary>
        /// Adds one texture unless the name is already present or the load leaves texture2d null;
        /// both cases log and return without throwing, so LoadAllTextures keeps going.
        /// </summary>
        private static void LoadTexture(String folder, String name)
        {
            // The duplicate check uses the name argument only; the folder plays no part in it.
            if( TextureIsLoaded(name) ) {
                Log.WriteToDebugLog("Dupe texture load: " + name);
                return;
            }
            Texture s = new Texture(folder, name);
            // A null texture2d is the only failure checked for here, and it is logged as not
            // found.
            if (s.texture2d == null)
            {
                Log.WriteToDebugLog("Texture not found: " + name);
                return;
            }
            // Only successful loads reach the list, so list order is the order of successful
            // calls.
            textureList.Add(s);
        }

        private static void InitDefaultTexture()
        {
            // Only fills an empty field, so a later Initialize keeps the first texture even though
            // the list is rebuilt.
            if (defaultTexture == null)
            {
                // Even if fix-me did not load, this still receives a texture, because a miss in
                // GetTextureByName returns index 0.
                defaultTexture = GetTextureByName("fix-me");
            }
        }

        private static void InitHealthBarTexture()
        {
            if (barTexture == null)
            {
                // The same miss path applies: a missing bar entry leaves barTexture pointing at
                // index 0, never null while the list has entries.
                barTexture = GetTextureByName("bar");
            }
        }

        /// <summary>
        /// Linear search where the first match wins; before Initialize textureList is null and the
        /// foreach throws, and an empty list makes the fallback indexing throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Texture2D GetTextureByName(String name)
        {
            foreach (Texture texture in textureList)
            {
                // C# string == is ordinal and case-sensitive, so Star-01 does not match star-01.
                if (texture.name == name)
                {
                    return texture.texture2d;
                }
            }
            // Miss example: asking for star-11 finds nothing among star-01 to star-10 and returns
            // textureList[0], the fix-me texture when that one loaded.
            return textureList[0].texture2d;
        }
        /// <summary>
        /// Same scan as GetTextureByName, but a miss is reported as false instead of falling back;
        /// names that failed to load count as not loaded.
        /// </summary>
        public static Boolean TextureIsLoaded(String name)
        {
            foreach (Texture texture in textureList)
            {
                if (texture.name == name)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
