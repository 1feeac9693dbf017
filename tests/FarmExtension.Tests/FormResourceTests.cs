/*
 * Scans the compiled code of the farm extension for every ResourceManager built from a type token,
 * then checks that each such type has a neutral resource set in the assembly.
 * TypesWhoseResourcesAreRead walks every method and constructor body of every type as IL bytes and
 * matches the ldtoken, call, newobj sequence. It resolves the two metadata tokens through the
 * declaring module. The main test loads a ComponentResourceManager for each type found and
 * collects the failures. A second test reads two strings from one property page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xunit;

namespace FarmExtension.Tests
{
    public class FormResourceTests
    {
        /// <summary>
        /// DeclaredOnly means a method is scanned only through the type that declares it, and not
        /// again for each derived type.
        /// </summary>
        private const BindingFlags AllMethods = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public |
            BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// The types whose resources the extension's code reads: every `new (Component)ResourceManager(typeof(X))`
        /// in its methods, found in the compiled code (ldtoken X; call GetTypeFromHandle; newobj ResourceManager).
        /// </summary>
        private static HashSet<Type> TypesWhoseResourcesAreRead(Assembly assembly)
        {
            HashSet<Type> read = new HashSet<Type>();
            foreach (Type type in assembly.GetTypes())
            {
                List<MethodBase> methods = new List<MethodBase>(type.GetMethods(AllMethods));
                methods.AddRange(type.GetConstructors(AllMethods));
                foreach (MethodBase method in methods)
                {
                    MethodBody body;
                    // Some methods cannot return a body and throw, and abstract or extern methods
                    // return null. Both kinds are skipped.
                    try { body = method.GetMethodBody(); } catch (Exception) { continue; }
                    if (body == null)
                        continue;
                    byte[] il = body.GetILAsByteArray();
                    // A match takes 15 bytes: ldtoken with a 4-byte token, call with a 4-byte
                    // token, and newobj with a 4-byte token. The bound stops the last window from
                    // reading past the end of the array.
                    for (int i = 0; i + 15 <= il.Length; i++)
                    {
                        // Bytes are checked at every offset, not only where an instruction starts,
                        // so a match can be a false hit inside an operand. The try below drops
                        // tokens that do not resolve.
                        if (il[i] != 0xD0 || il[i + 5] != 0x28 || il[i + 10] != 0x73)
                            continue;
                        try
                        {
                            // The newobj token at offset i+11 is resolved in the module of the
                            // type being scanned, since metadata tokens only have meaning within
                            // their module.
                            MethodBase ctor = type.Module.ResolveMethod(BitConverter.ToInt32(il, i + 11));
                            // This matches both ResourceManager and ComponentResourceManager,
                            // because the second derives from the first.
                            if (!typeof(ResourceManager).IsAssignableFrom(ctor.DeclaringType))
                                continue;
                            // The ldtoken operand at offset i+1 is the type whose resources are
                            // read.
                            read.Add(type.Module.ResolveType(BitConverter.ToInt32(il, i + 1)));
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                }
            }
            return read;
        }

        [Fact]
        public void EveryResourceSetTheFormsAndControlsReadIsThere()
        {
            Assembly extension = typeof(Obrotro.CMI.PSE.Cmo.Farm.FarmCmo).Assembly;
            HashSet<Type> read = TypesWhoseResourcesAreRead(extension);
            // A low count would mean the byte pattern matched nothing, so this check stops the
            // test from passing with nothing found.
            Assert.True(read.Count > 100, "only " + read.Count + " forms and controls read resources");

            // Missing types are gathered and reported together rather than failing on the first
            // one.
            List<string> missing = new List<string>();
            foreach (Type type in read)
            {
                try
                {
                    // The invariant culture with tryParents set to true asks for the neutral
                    // resources. If the assembly has none for the type,
                    // MissingManifestResourceException is thrown.
                    ResourceSet set = new ComponentResourceManager(type).GetResourceSet(CultureInfo.InvariantCulture, true, true);
                    Assert.NotNull(set);
                }
                catch (MissingManifestResourceException)
                {
                    missing.Add(type.FullName);
                }
            }
            Assert.True(missing.Count == 0, "no resources for:\n" + string.Join("\n", missing));
        }

        [Fact]
        public void AFormsTextsAreThere()
        {
            // A spot check that real strings are present: both radio button texts of one property
            // page must be non-empty.
            ComponentResourceManager resources = new ComponentResourceManager(
                typeof(Obrotro.CMI.PSE.Cmo.Server.PropertyPages.IcaPrinterBandwidthPage));
            Assert.False(string.IsNullOrEmpty(resources.GetString("u_rbLimited.Text")));
            Assert.False(string.IsNullOrEmpty(resources.GetString("u_rbUnlimited.Text")));
        }
    }
}
