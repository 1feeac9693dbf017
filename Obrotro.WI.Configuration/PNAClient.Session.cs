/*
 * Declares the contract for per-session display settings reached from ISession. Audio, color, key
 * passthrough, folder redirection and window size each sit behind a get-only property. IWindowSize
 * in turn holds an area list, a size list and a mode object. IAudio, IColor and
 * ITransparentKeyPassthrough express one choice as several separate flags, and nothing in these
 * types stops two of them from being true at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.PNAClient.Session
{
    public interface IArea
    {
        int Percentage { get; }
    }

    /// <summary>
    /// Areas are added and removed by percentage, so RemoveArea takes the same number that AddArea
    /// got, for example 75 for both. List is an untyped IEnumerable, so the caller must cast each
    /// item.
    /// </summary>
    public interface IAreaList
    {
        System.Collections.IEnumerable List { get; }
        void AddArea(int percentage);
        void RemoveArea(int percentage);
        void RemoveAllAreas();
    }

    public interface IAudio
    {
        bool UseServerDefault { get; set; }
        bool Off { get; set; }
        bool Low { get; set; }
        bool Medium { get; set; }
        bool High { get; set; }
    }

    public interface IColor
    {
        bool UseServerDefault { get; set; }
        bool Colors16 { get; set; }
        bool Colors256 { get; set; }
        bool HighColor { get; set; }
        bool TrueColor { get; set; }
    }

    public interface IDimensions
    {
        int Width { get; }
        int Height { get; }
    }

    /// <summary>
    /// A size is identified by its width and height together, so RemoveSize needs both values that
    /// AddSize received. List is untyped, like the area list.
    /// </summary>
    public interface IDimensionsList
    {
        System.Collections.IEnumerable List { get; }
        void AddSize(int width, int height);
        void RemoveSize(int width, int height);
        void RemoveAllSizes();
    }

    public interface IMode
    {
        bool Seamless { get; set; }
        bool Fullscreen { get; set; }
    }

    public interface ISession
    {
        string TemplateFile { get; set; }
        ITransparentKeyPassthrough KeyPassthroughConfig { get; }
        IAudio AudioConfig { get; }
        IColor ColorConfig { get; }
        IWindowSize WindowSizeConfig { get; }
        ISpecialFolderRedirection SpecialFolderRedirectionConfig { get; }
    }

    public interface ISpecialFolderRedirection
    {
        bool Customizable { get; set; }
        bool Enabled { get; set; }
    }

    public interface ITransparentKeyPassthrough
    {
        bool UseServerDefault { get; set; }
        bool Local { get; set; }
        bool Remote { get; set; }
        bool FullScreenOnly { get; set; }
    }

    public interface IWindowSize
    {
        bool Customizable { get; set; }
        IAreaList Areas { get; }
        IDimensionsList Sizes { get; }
        Obrotro.WI.Configuration.PNAClient.Session.IMode Modes { get; }
    }
}
