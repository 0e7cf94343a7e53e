using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace ObvaVo9
{
    // uuid: 08DCB364-32AF-4936-A2EC-F0E0D9134B82
    [Guid("08DCB364-32AF-4936-A2EC-F0E0D9134B82")]
    [TypeIdentifier("60a9c20e-de24-420d-b22e-c43286cc9aa6", "ObvaVo9.PropertyTypes")]
    public enum PropertyTypes
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order, so inserting or reordering
        /// members shifts every later value.
        /// </summary>
        ptNumber,

        ptColor,

        ptText,

        ptMemo,

        ptCheckBox,

        ptPath,

        ptImage,

        ptLargeImage,

        ptType,

        ptScript,

        ptFile,

        ptLargeFile,

        ptFileName,

        ptConnectionString,

        ptSlider,

        ptDimension
    }
}
