// Stand-in for the Configuration Service (ConfigMgrSvr), the COM server on a farm host that keeps
// the farm's web-interface sites (components), their site groups and their configurations. This
// one keeps them in memory for the life of the object: sites register through IConfigProvider,
// and the management layer administers them through the IConfigAdmin that CreateConfigAdmin hands out.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Obrotro.WI.ConfigMgr;
using Obrotro.WI.Management;

namespace Obrotro.WI.ConfigMgrSvr
{
    [Guid("5C6F0B52-3E0A-4C47-9D0E-2B8C1F4A7E10")]
    public interface IConfigurationManager
    {
        StatusCode CreateConfigAdmin(ref object configAdmin);
    }

    [Guid("8E2D6A41-7B3C-4F59-A1D2-6C0E9B3F5A27")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ConfigurationManagerClass : IConfigurationManager, IConfigProvider
    {
        readonly Farm m_Farm = new Farm();

        public StatusCode CreateConfigAdmin(ref object configAdmin)
        {
            configAdmin = new ConfigAdmin(m_Farm);
            return StatusCode.SUCCESS;
        }

        public ErrorCode RegisterComponent(string componentId, string version, string[] names, string[] values)
        {
            if (names == null || values == null || names.Length != values.Length)
                return (ErrorCode)HRESULTErrorCode.NotRegistered;
            Component component = m_Farm.FindComponent(componentId, version);
            if (component == null)
            {
                component = new Component(m_Farm, componentId, version);
                m_Farm.Components.Add(component);
            }
            RegistrationInfo[] infos = new RegistrationInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
                infos[i] = new RegistrationInfo(names[i], values[i]);
            component.RegistrationInfo = infos;
            return ErrorCode.Success;
        }

        public ErrorCode GetConfigurations(string componentId, string version, string[] names, out string[] data)
        {
            data = null;
            Component component = m_Farm.FindComponent(componentId, version);
            if (component == null)
                return (ErrorCode)HRESULTErrorCode.NotRegistered;
            data = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                Configuration config = component.FindConfiguration(names[i]);
                data[i] = config == null ? null : config.Data;
            }
            return ErrorCode.Success;
        }

        public ErrorCode GetConfigurationNames(string componentId, string version, out string[] names)
        {
            names = null;
            Component component = m_Farm.FindComponent(componentId, version);
            if (component == null)
                return (ErrorCode)HRESULTErrorCode.NotRegistered;
            List<string> list = new List<string>();
            foreach (Configuration config in component.VisibleConfigurations())
                list.Add(config.Name);
            names = list.ToArray();
            return ErrorCode.Success;
        }
    }

    /// <summary>The farm's store: every component, group and configuration the service holds.</summary>
    class Farm
    {
        public readonly string UniqueId = Guid.NewGuid().ToString();
        public readonly List<Component> Components = new List<Component>();
        public readonly List<Group> Groups = new List<Group>();
        public readonly List<Configuration> Configurations = new List<Configuration>();

        public Component FindComponent(string componentId, string version)
        {
            return Components.Find(c => c.ComponentId == componentId && c.Version == version);
        }

        public static ConfigurationInfo[] Infos(List<Configuration> configs)
        {
            return configs.ConvertAll(c => new ConfigurationInfo(c)).ToArray();
        }

        public static ComponentInfo[] Infos(List<Component> components)
        {
            return components.ConvertAll(c => new ComponentInfo(c)).ToArray();
        }
    }

    class ConfigAdmin : IConfigAdmin
    {
        readonly Farm m_Farm;
        List<Component> m_Components = new List<Component>();
        List<Group> m_Groups = new List<Group>();

        public ConfigAdmin(Farm farm)
        {
            m_Farm = farm;
            Populate();
        }

        public string FarmUniqueId { get { return m_Farm.UniqueId; } }

        /// <summary>The groups and components as read at the last Populate.</summary>
        public GroupInfo[] Groups { get { return m_Groups.ConvertAll(g => new GroupInfo(g)).ToArray(); } }

        public ComponentInfo[] Components { get { return Farm.Infos(m_Components); } }

        public ConfigurationInfo[] Configurations { get { return Farm.Infos(m_Farm.Configurations); } }

        public ComponentInfo[] UnConfiguredComponents { get { return Farm.Infos(m_Components.FindAll(c => !c.Configured)); } }

        public ComponentInfo[] ConfiguredComponents { get { return Farm.Infos(m_Components.FindAll(c => c.Configured)); } }

        public GroupInfo CreateGroup(string displayName, int type, string version, int technology)
        {
            if (m_Farm.Groups.Exists(g => g.DisplayName == displayName))
                throw new COMException("A group of that name exists", unchecked((int)0x80040000) | 0x20C);
            Group group = new Group(m_Farm, displayName, type, version, technology);
            m_Farm.Groups.Add(group);
            m_Groups.Add(group);
            return new GroupInfo(group);
        }

        public ConfigurationInfo CreateConfiguration(string name, int type, string data)
        {
            Configuration config = new Configuration(m_Farm, name, type, data);
            m_Farm.Configurations.Add(config);
            return new ConfigurationInfo(config);
        }

        public void DeleteComponentVersions(IComponent component)
        {
            foreach (Component c in m_Farm.Components.FindAll(c => c.ComponentId == component.ComponentId))
                c.Delete();
        }

        public void DeleteGroups(IGroup[] groups)
        {
            foreach (IGroup group in groups)
                group.Delete();
        }

        public void DeleteComponents(IComponent[] components)
        {
            foreach (IComponent component in components)
                component.Delete();
        }

        public void DeleteConfigurations(ConfigMgr.IConfiguration[] configurations)
        {
            foreach (ConfigMgr.IConfiguration config in configurations)
                config.Delete();
        }

        public void Populate()
        {
            m_Components = new List<Component>(m_Farm.Components);
            m_Groups = new List<Group>(m_Farm.Groups);
        }

        public void Update()
        {
            throw new NotSupportedException("The stand-in writes every change through at once.");
        }
    }

    class Configuration : ConfigMgr.IConfiguration
    {
        readonly Farm m_Farm;
        internal Group m_Group;
        internal Component m_Component;

        public Configuration(Farm farm, string name, int type, string data)
        {
            m_Farm = farm;
            UniqueId = Guid.NewGuid().ToString();
            Name = name;
            Type = type;
            Data = data;
        }

        public string UniqueId { get; private set; }
        public string Name { get; set; }
        public int Type { get; private set; }
        public string Data { get; set; }
        public IGroup Group { get { return m_Group; } }
        public IComponent Component { get { return m_Component; } }

        public void Update()
        {
            throw new NotSupportedException("The stand-in writes every change through at once.");
        }

        public void Delete()
        {
            if (m_Group != null) m_Group.RemoveConfiguration(this);
            if (m_Component != null) m_Component.RemoveConfiguration(this);
            m_Farm.Configurations.Remove(this);
        }
    }

    class Component : IComponent
    {
        readonly Farm m_Farm;
        internal Group m_Group;
        internal readonly List<Configuration> m_Configurations = new List<Configuration>();

        public Component(Farm farm, string componentId, string version)
        {
            m_Farm = farm;
            UniqueId = Guid.NewGuid().ToString();
            ComponentId = componentId;
            Version = version;
            DisplayName = componentId;
            Current = true;
            RegistrationInfo = new RegistrationInfo[0];
        }

        public string UniqueId { get; private set; }
        public string ComponentId { get; private set; }
        public string Version { get; private set; }
        public string DisplayName { get; set; }
        public RegistrationInfo[] RegistrationInfo { get; set; }
        public ConfigurationInfo[] Configurations { get { return Farm.Infos(m_Configurations); } }
        public IGroup Group { get { return m_Group; } }
        public bool Configured { get; set; }
        public bool Current { get; set; }

        /// <summary>A site in a group reads its group's configurations, otherwise its own.</summary>
        internal List<Configuration> VisibleConfigurations()
        {
            return m_Group != null ? m_Group.m_Configurations : m_Configurations;
        }

        internal Configuration FindConfiguration(string name)
        {
            return VisibleConfigurations().Find(c => c.Name == name);
        }

        public void AddConfiguration(ConfigMgr.IConfiguration configuration)
        {
            Configuration config = (Configuration)configuration;
            if (config.m_Component != null && config.m_Component != this)
                config.m_Component.RemoveConfiguration(config);
            config.m_Component = this;
            if (!m_Configurations.Contains(config)) m_Configurations.Add(config);
            Configured = true;
        }

        public void RemoveConfiguration(ConfigMgr.IConfiguration configuration)
        {
            Configuration config = (Configuration)configuration;
            m_Configurations.Remove(config);
            if (config.m_Component == this) config.m_Component = null;
            Configured = m_Configurations.Count > 0;
        }

        public void Update()
        {
            throw new NotSupportedException("The stand-in writes every change through at once.");
        }

        public void Delete()
        {
            if (m_Group != null) m_Group.RemoveComponent(this);
            foreach (Configuration config in m_Configurations.ToArray()) config.Delete();
            m_Farm.Components.Remove(this);
        }
    }

    class Group : IGroup
    {
        readonly Farm m_Farm;
        readonly List<Component> m_Components = new List<Component>();
        internal readonly List<Configuration> m_Configurations = new List<Configuration>();

        public Group(Farm farm, string displayName, int type, string version, int technology)
        {
            m_Farm = farm;
            UniqueId = Guid.NewGuid().ToString();
            DisplayName = displayName;
            Type = type;
            Version = version;
            Technology = technology;
        }

        public string UniqueId { get; private set; }
        public string DisplayName { get; set; }
        public int Type { get; private set; }
        public string Version { get; private set; }
        public int Technology { get; private set; }
        public ConfigurationInfo[] Configurations { get { return Farm.Infos(m_Configurations); } }
        public ComponentInfo[] Components { get { return Farm.Infos(m_Components); } }

        public void AddComponent(IComponent component)
        {
            Component c = (Component)component;
            if (c.m_Group != null && c.m_Group != this)
                throw new COMException("The site is in another group", unchecked((int)0x80040000) | 0x20C);
            c.m_Group = this;
            if (!m_Components.Contains(c)) m_Components.Add(c);
        }

        public void RemoveComponent(IComponent component)
        {
            Component c = (Component)component;
            m_Components.Remove(c);
            if (c.m_Group == this) c.m_Group = null;
        }

        public void AddConfiguration(ConfigMgr.IConfiguration configuration)
        {
            Configuration config = (Configuration)configuration;
            config.m_Group = this;
            if (!m_Configurations.Contains(config)) m_Configurations.Add(config);
        }

        public void RemoveConfiguration(ConfigMgr.IConfiguration configuration)
        {
            Configuration config = (Configuration)configuration;
            m_Configurations.Remove(config);
            if (config.m_Group == this) config.m_Group = null;
        }

        public void Update()
        {
            throw new NotSupportedException("The stand-in writes every change through at once.");
        }

        public void Delete()
        {
            foreach (Component c in m_Components.ToArray()) RemoveComponent(c);
            foreach (Configuration config in m_Configurations.ToArray()) config.Delete();
            m_Farm.Groups.Remove(this);
        }
    }
}
