/*
 * Project entry for a strong-name key pair file; it adds nothing to ProjectEntry beyond two
 * constructors.
 */
using System;
using DAL;

namespace WFSDesignerLibrary
{
    public class ProjectStrongNameKeyPairFile : ProjectEntry
    {
        public ProjectStrongNameKeyPairFile() { }
        public ProjectStrongNameKeyPairFile(String name)
            : base(name)
        {            
        }
        
    }
}
