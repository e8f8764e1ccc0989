/*
 * Produces Unity rich-text markup in a fixed palette. A static constructor builds an ordered table
 * of tag rewrites. It maps named color tags such as <color=green>, plus one generated tag per
 * faction, to hex values, and ReplaceColors runs a string through that table. The remaining
 * methods wrap text in color, italic, bold, allcaps or alpha tags, mostly using the private
 * palette constants directly, so their output needs no later rewrite.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class RichTextExtensions
    {
        private const string Default = "#D1B994";
        private const string White = "#f9edd3";
        private const string Green = "#8EC985";
        private const string DarkGreen = "#4F703E";
        private const string Red = "#EB5748";
        private const string DarkRed = "#9D3D24";
        private const string Orange = "#9B5423";
        private const string Yellow = "#D3A047";
        private const string BaseDark = "#60514a"; // aka brown
        private const string Brown = "#60514a";
        private const string BaseLight = "#a88667";
        /// <summary>
        /// Public so other code can use the faction hues; the four philosophical faction colors all
        /// share the White value.
        /// </summary>
        public const string GreenSpiritualFaction = "#B2FA6B";
        public const string RedSpiritualFaction = "#F66758";
        public const string YellowSpiritualFaction = "#FDDD6F";
        public const string ProtectionPhilosophicalFaction = "#f9edd3";
        public const string FreedomPhilosophicalFaction = "#f9edd3";
        public const string ImprovementPhilosophicalFaction = "#f9edd3";
        public const string ControlPhilosophicalFaction = "#f9edd3";

        /// <summary>
        /// Each entry is a pair: index 0 is the exact tag searched for and index 1 is its
        /// replacement. It is filled once in the static constructor and only read afterwards.
        /// </summary>
        private static readonly string[][] ColorReplacements;

        static RichTextExtensions()
        {
            // Each search string carries the full <color= prefix and closing >, so <color=green>
            // cannot match inside <color=darkgreen>, and entry order does not change the result.
            var replacements = new List<string[]>
            {
                new[]
                {
                    "<color=green>",
                    $"<color={Green}>",
                },
                new[]
                {
                    "<color=darkgreen>",
                    $"<color={DarkGreen}>",
                },
                new[]
                {
                    "<color=red>",
                    $"<color={Red}>",
                },
                new[]
                {
                    "<color=darkred>",
                    $"<color={DarkRed}>",
                },
                new[]
                {
                    "<color=brown>",
                    $"<color={Brown}>",
                },
                new[]
                {
                    "<color=basedark>",
                    $"<color={BaseDark}>",
                },
                new[]
                {
                    "<color=yellow>",
                    $"<color={Yellow}>",
                },
                new[]
                {
                    "<color=orange>",
                    $"<color={Orange}>",
                },
                new[]
                {
                    "<color=white>",
                    $"<color={White}>",
                },
            };
            // Adds one tag per FactionType value, named from the value in kebab case: a value
            // named TwoWords gives <color=factions-two-words>, rewritten to whatever ToColor
            // returns for that value.
            foreach (var factionType in Enums.GetValues<FactionType>())
            {
                replacements.Add(new[]
                {
                    $"<color=factions-{factionType.ToKebabCase()}>",
                    $"<color={factionType.ToColor()}>",
                });
            }

            ColorReplacements = replacements.ToArray();
        }

        public static string ReplaceColors(this string value)
        {
            // Strings with no color tag skip every Replace call and come back as the same
            // instance. A null value throws here.
            if (!value.Contains("<color="))
            {
                return value;
            }

            // Replace is ordinal and case-sensitive, so <color=Green> or a tag with extra spaces
            // is left as written.
            for (var i = 0; i < ColorReplacements.Length; i++)
            {
                value = value.Replace(ColorReplacements[i][0], ColorReplacements[i][1]);
            }

            return value;
        }

        // Styles

        public static string ToWhite(this string value)
        {
            return $"<color={White}>{value}</color>";
        }

        public static string ToH1(this string value)
        {
            return value.ToWhite();
        }

        public static string ToH2(this string value)
        {
            return value.ToBaseLight();
        }

        public static string ToLore(this string value)
        {
            // Italic is nested inside the color so that the closing tags unwind in reverse order.
            return $"<color={BaseDark}><i>{value}</i></color>";
        }

        public static string ToBaseDark(this string value)
        {
            return $"<color={BaseDark}>{value}</color>";
        }

        public static string ToBaseLight(this string value)
        {
            return $"<color={BaseLight}>{value}</color>";
        }

        public static string ToGreen(this string value)
        {
            return $"<color={Green}>{value}</color>";
        }

        public static string ToDarkGreen(this string value)
        {
            return $"<color={DarkGreen}>{value}</color>";
        }

        public static string ToRed(this string value)
        {
            return $"<color={Red}>{value}</color>";
        }

        public static string ToDarkRed(this string value)
        {
            return $"<color={DarkRed}>{value}</color>";
        }

        public static string ToYellow(this string value)
        {
            // Unlike its siblings, this emits the named tag, which becomes the palette Yellow hex
            // only if the result is later passed through ReplaceColors.
            return $"<color=yellow>{value}</color>";
        }

        public static string ToOrange(this string value)
        {
            return $"<color={Orange}>{value}</color>";
        }

        public static string ToGreenSpiritualGroup(this string value)
        {
            return $"<color={GreenSpiritualFaction}>{value}</color>";
        }
        
        public static string ToRedSpiritualGroup(this string value)
        {
            return $"<color={RedSpiritualFaction}>{value}</color>";
        }
        
        public static string ToYellowSpiritualGroup(this string value)
        {
            return $"<color={YellowSpiritualFaction}>{value}</color>";
        }

        public static string ToAllcaps(this string value)
        {
            return $"<allcaps>{value}</allcaps>";
        }

        public static string ToItalic(this string value)
        {
            return $"<i>{value}</i>";
        }

        public static string ToAlpha(this string value, float alpha)
        {
            // Maps alpha 0..1 to 0..255 and formats it as two uppercase hex digits: 0.5 gives
            // 127.5, which rounds to 128, producing <alpha=#80>. Input outside 0..1 is not
            // clamped.
            var alphaInt = Mathf.RoundToInt(alpha * 255);
            // No closing tag is written, so the alpha also applies to anything appended after
            // value.
            return $"<alpha=#{alphaInt:X2}>{value}";
        }

        public static string ToBold(this string value)
        {
            return $"<b>{value}</b>";
        }

        public static string AppendColor(this string value, string color)
        {
            // The color is inserted as given, so it may be a hex value or a named tag that
            // ReplaceColors rewrites later.
            return $"<color={color}>{value}</color>";
        }
    }
}
