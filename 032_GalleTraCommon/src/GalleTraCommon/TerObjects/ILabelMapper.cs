/*
 * Maps a label string, within a given TerObject object type, to an unsigned integer.
 */
namespace GalleTraCommon.TerObjects
{
    public interface ILabelMapper
    {
        uint MapLabel(TerObject.ObjectTypeEnum terObjectType, string label);
    }
}
