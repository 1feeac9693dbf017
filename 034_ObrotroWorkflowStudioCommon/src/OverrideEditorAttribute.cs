/*
 * Marker attribute with no members; only its presence can carry meaning.
 */
using System;

namespace Obrotro.WorkflowStudio.Common
{
    public class OverrideEditorAttribute : Attribute
    {
        public OverrideEditorAttribute()
        {
         }

     }
 }
