// Stand-in for the custom avatar animation library's player (namespace CustomAvatarAnimation).
// It plays a clip: it keeps the current time and poses each bone with its latest keyframe at or
// before that time (Identity for a bone with none yet).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Xna.Framework;

namespace CustomAvatarAnimation
{
    public class CustomAvatarAnimationPlayer
    {
        // The number of bones in an avatar skeleton.
        const int BoneCount = 71;

        readonly TimeSpan length;
        readonly List<Keyframe> keyframes;
        readonly Matrix[] boneTransforms = new Matrix[BoneCount];
        TimeSpan currentTime;

        public CustomAvatarAnimationPlayer(string name, TimeSpan length, List<Keyframe> keyframes)
        {
            this.length = length;
            // A stable sort, so of two keyframes for one bone at one time the later in the list wins.
            this.keyframes = keyframes.OrderBy(keyframe => keyframe.Time).ToList();
            BoneTransforms = new ReadOnlyCollection<Matrix>(boneTransforms);
            UpdateBoneTransforms();
        }

        /// <summary>
        /// The pose at the current time, one matrix for each of the 71 bones.
        /// </summary>
        public IList<Matrix> BoneTransforms { get; }

        /// <summary>
        /// Moves the current time on by elapsed. With loop it wraps back to the start at the end of
        /// the clip; without, it stops at the end.
        /// </summary>
        public void Update(TimeSpan elapsed, bool loop)
        {
            currentTime += elapsed;
            if (currentTime >= length)
            {
                if (loop && length > TimeSpan.Zero)
                    currentTime = TimeSpan.FromTicks(currentTime.Ticks % length.Ticks);
                else
                    currentTime = length;
            }
            UpdateBoneTransforms();
        }

        void UpdateBoneTransforms()
        {
            Array.Fill(boneTransforms, Matrix.Identity);
            foreach (Keyframe keyframe in keyframes)
            {
                if (keyframe.Time > currentTime)
                    break;
                boneTransforms[keyframe.Bone] = keyframe.Transform;
            }
        }
    }
}
