/*
 * Formats numbers as UI text with a sign prefix and rich-text colour. The sign is chosen from the
 * raw value before rounding, so 0.3 with format "0" shows "+0". Thin public wrappers per game
 * quantity pick a direction and thresholds for the private Colorize overloads. That overload
 * decides green, plain or red from whether lower or higher values are better.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class NumberExtensions
    {
        public static string Colorize(this float value, string format = "0")
        {
            // Zero gets "±", positive values get "+" and green, and negatives rely on ToString's
            // own minus sign and turn red.
            if (value == 0) return "±" + value.ToString(format);
            return value > 0 ? (RichTextExtensions.ToGreen('+' + value.ToString(format))) : RichTextExtensions.ToRed(value.ToString(format) ?? "");
        }
        
        public static string Format(this float value, string format = "0")
        {
            if (value == 0) return "±" + value.ToString(format);
            return value > 0 ? ('+' + value.ToString(format)) : (value.ToString(format) ?? "");
        }
        
        public static string ColorizeNegativeIsGood(this int value, string format = "0")
        {
            return ColorizeNegativeIsGood((float)value, format);
        }
        
        public static string ColorizeNegativeIsGood(this float value, string format = "0")
        {
            if (value == 0) return "±" + value.ToString(format);
            // Same signs as Colorize, with the colours swapped.
            return value > 0 ? (RichTextExtensions.ToRed('+' + value.ToString(format))) : RichTextExtensions.ToGreen(value.ToString(format) ?? "");
        }

        public static string ColorizePositive(this float value, string format = "0")
        {
            string dif = string.Empty;
            if (value == 0) dif = "±";
            if (value > 0) dif = "+";
            // Always green; a negative value keeps its minus sign and gets no prefix.
            return RichTextExtensions.ToGreen(dif + value.ToString(format));
        }
        
        public static string Colorize(this int value)
        {
            return Colorize((float) value);
        }

        public static string ColorizeInverted(this float value, string format = "0")
        {
            if (value == 0) return "±" + value.ToString(format);
            return value < 0 ? (RichTextExtensions.ToGreen(value.ToString(format) ?? "")) : RichTextExtensions.ToRed('+' + value.ToString(format));
        }
        
        public static string ColorizeInverted(this int value)
        {
            return ColorizeInverted((float) value);
        }

        public static string ColorizeDiscontent(this float value)
        {
            // Floors first, then lower is better: 40 or below is green, up to 60 plain, above red.
            // For example, 45.7 becomes 45 and stays plain.
            return Colorize(Mathf.FloorToInt(value), 40, 60);
        }
        
        public static string ColorizeDiscontentFromNeed(this float value, int numberOfEnabledNeeds)
        {
            //Divide the bad (red) range of 66.66 through the number of need types
            return Colorize(value, -1f, 66.65667f / numberOfEnabledNeeds, "0.0", true);
        }

        public static string DiscontentToString(this float value)
        {
            return Mathf.FloorToInt(value).ToString();
        }

        public static string ColorizeNeed(this float value)
        {
            // Higher is better: 1 or more is green, 0 to 1 is plain, and negative is red.
            return Colorize(value, 1, 0, "0.0");
        }
        
        public static string ColorizeNeed(this int value)
        {
            return Colorize(value, 1, 0);
        }

        public static string ColorizeNeedChange(this int change)
        {
            return Colorize(change);
        }
        
        public static string ColorizeFear(this float value)
        {
            return ColorizeFear(Mathf.FloorToInt(value));
        }
        
        public static string ColorizeFear(this int value)
        {
            return Colorize(value, 40, 60);
        }
        
        public static string ColorizeFearChange(this float value)
        {
            return ColorizeInverted(value, "0.0");
        }
        
        public static string ColorizeFearChange(this int value)
        {
            return ColorizeInverted(value);
        }

        public static string FearToString(this float value)
        {
            return Mathf.FloorToInt(value).ToString();
        }

        public static string ColorizeCohesion(this float value)
        {
            // Zero counts as bad and is red.
            return value > 0 
                ? RichTextExtensions.ToGreen(value.ToString("0")) 
                : RichTextExtensions.ToRed(value.ToString("0"));
        }
        
        public static string ColorizeUnemploymentNumber(this int value)
        {
            // Zero counts as good and is green.
            return value <= 0
                ? RichTextExtensions.ToGreen(value.ToString())
                : RichTextExtensions.ToRed(value.ToString());
        }

        public static string SentimentToString(this float sentiment)
        {
            // Zero gets no sign, unlike Format.
            return sentiment > 0
                ? $"+{sentiment:0.0}"
                : $"{sentiment:0.0}";
        }
        
        public static float NeedToDiscontentFraction(this float need, int numberOfEnabledNeeds)
        { 
            // Maps need from -3..3 onto lowerBound..0. With 4 needs lowerBound is 25, so -3 gives
            // 25, 0 gives 12.5 and 3 gives 0.
            var lowerBound = 100f / numberOfEnabledNeeds;
            var normalizedNeed = need.Normalize(-3, 3);
            var translatedWeight = normalizedNeed.Denormalize(lowerBound, 0);
            return translatedWeight;
        }
        
        public static float NeedToDiscontentFraction(this int need, int numberOfEnabledNeeds)
        {
            return NeedToDiscontentFraction((float) need, numberOfEnabledNeeds);
        }
        
        public static string SentimentChangeToString(this float sentimentChange)
        {
            return sentimentChange.Format("0.00");
        }
        
        private static string Colorize(this int value, int greenThreshold, int neutralThreshold)
        {
            return Colorize(value, greenThreshold, neutralThreshold, "0");
        }

        private static string Colorize(this float value, float greenThreshold, float neutralThreshold, string format, bool addSigns = false)
        {
            // When the green threshold is below the neutral one, lower values are better;
            // otherwise higher values are better. Each switch tests the green bound first, so a
            // value meeting both thresholds counts as green.
            var greenThresholdIsSmallerThanNeutral = greenThreshold < neutralThreshold;
            var formatted = value.ToString(format);
            
            // With addSigns, a positive value gets "+" and zero gets "±"; negatives already carry
            // "-".
            if (addSigns) formatted = value switch
            {
                > 0 => '+' + formatted,
                0 => "±" + formatted,
                _ => formatted
            };
                
            return greenThresholdIsSmallerThanNeutral ? value switch
            {
                var number when number <= greenThreshold => RichTextExtensions.ToGreen(formatted),
                var number when number <= neutralThreshold => formatted,
                _ => RichTextExtensions.ToRed(formatted)
            } : value switch
            {
                var number when number >= greenThreshold => RichTextExtensions.ToGreen(formatted),
                var number when number >= neutralThreshold => formatted,
                _ => RichTextExtensions.ToRed(formatted),
            };
        }
    }
}
