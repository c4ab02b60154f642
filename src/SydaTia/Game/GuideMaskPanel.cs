/*
 * A panel type that adds nothing to its base beyond an empty constructor.
 */
using System.ComponentModel.Design;
using Ixberex;
using UnityEngine;
namespace SydaTia.Game
{
    public class GuideMaskPanel : AbstractPanel
    {
        public GuideMaskPanel()
        {

        }
    }
}
