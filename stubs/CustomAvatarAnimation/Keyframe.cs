// Stand-in for the custom avatar animation library's Keyframe (namespace CustomAvatarAnimation).
// One bone's transform from a point in time of a clip.
using System;
using Microsoft.Xna.Framework;

namespace CustomAvatarAnimation
{
    public class Keyframe
    {
        public Keyframe(int bone, TimeSpan time, Matrix transform)
        {
            Bone = bone;
            Time = time;
            Transform = transform;
        }

        public int Bone { get; }

        public TimeSpan Time { get; }

        public Matrix Transform { get; }
    }
}
