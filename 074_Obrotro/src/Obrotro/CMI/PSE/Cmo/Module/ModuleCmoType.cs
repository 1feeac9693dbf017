/*
 * Declares the single type descriptor for module objects, created eagerly by the static
 * initialiser. It also declares the identifier that tells module objects apart: the type name and
 * farm name go to the base, and the module's file name is the unique suffix.
 */
using System;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Module
{
    public sealed class ModuleCmoType : CmoTypeBase
    {     
        private ModuleCmoType() :
            base(typeof(ModuleCmo), CmoTypeName.MODULE, "$ModuleCmoType")
        {          
        }

        static ModuleCmoType s_instance = new ModuleCmoType();
        public static ModuleCmoType Instance 
        { 
            get 
            {
                return s_instance;
            }
        }
    }

    public class ModuleCmoIdentifier : CmoIdentifier
    {
        private string m_FileName;

        public ModuleCmoIdentifier(ModuleCmo cmo)
            : base(CmoTypeName.MODULE,
                  (cmo==null)? null : cmo.Farm.Name)
        {
            // The conditional in the base call avoids dereferencing a null cmo before this check
            // can throw.
            if (cmo==null)
            {
                throw new ArgumentNullException("cmo");
            }

            m_FileName = cmo.Name;
        }

        public override string UniqueSuffix
        {
            get
            {
                return m_FileName;
            }
        }
    }
}
