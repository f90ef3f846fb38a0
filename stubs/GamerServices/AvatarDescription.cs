// Stand-in for the Xbox avatar description (Microsoft.Xna.Framework.GamerServices.AvatarDescription).
// It only keeps the description bytes; their layout means nothing here.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class AvatarDescription
    {
        // The length of a description, as NPC.SetNPCDescriptionArray builds it.
        const int DescriptionLength = 1063;

        /// <summary>
        /// Throws ArgumentException unless data has the length of a description.
        /// </summary>
        public AvatarDescription(byte[] data)
        {
            ArgumentNullException.ThrowIfNull(data);
            if (data.Length != DescriptionLength)
                throw new ArgumentException("An avatar description is " + DescriptionLength + " bytes long.", nameof(data));
            Description = data;
        }

        public byte[] Description { get; }

        public bool IsValid
        {
            get { return Description.Length == DescriptionLength; }
        }

        public static AvatarDescription CreateRandom()
        {
            byte[] data = new byte[DescriptionLength];
            Random.Shared.NextBytes(data);
            return new AvatarDescription(data);
        }
    }
}
