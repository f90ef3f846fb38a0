// Stand-in for the custom avatar animation library's clip data (namespace CustomAvatarAnimation).
using System;
using System.Collections.Generic;

namespace CustomAvatarAnimation
{
    public class CustomAvatarAnimationData
    {
        public CustomAvatarAnimationData(string name, TimeSpan length, List<Keyframe> keyframes)
        {
            Name = name;
            Length = length;
            Keyframes = keyframes;
        }

        public string Name { get; }

        public TimeSpan Length { get; }

        public List<Keyframe> Keyframes { get; }
    }
}
