/*
 * Groups a session's settings: the template file name plus one object each for key passthrough,
 * audio, colour, window size and special folder redirection. The constructor creates all five
 * sub-objects. The properties return those same instances and have no setters, so callers change
 * settings by modifying the returned objects rather than replacing them. The template defaults to
 * "default.ica", and its setter accepts any value, including null.
 */
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class Session : ISession
    {
        string templateFile;
        TransparentKeyPassthrough keyPassthroughConfig;
        Audio audioConfig;
        Color colorConfig;
        WindowSize windowSizeConfig;
        SpecialFolderRedirection specialFolderRedirectionConfig;

        public Session()
        {
            templateFile = "default.ica";
            keyPassthroughConfig = new TransparentKeyPassthrough();
            audioConfig = new Audio();
            colorConfig = new Color();
            windowSizeConfig = new WindowSize();
            specialFolderRedirectionConfig = new SpecialFolderRedirection();
        }

        public string TemplateFile
        {
            get
            {
                return templateFile;
            }

            set
            {
                templateFile = value;
            }
        }

        public ITransparentKeyPassthrough KeyPassthroughConfig
        {
            get
            {
                return keyPassthroughConfig;
            }
        }

        public IAudio AudioConfig
        {
            get
            {
                return audioConfig;
            }
        }

        public IColor ColorConfig
        {
            get
            {
                return colorConfig;
            }
        }

        public IWindowSize WindowSizeConfig
        {
            get
            {
                return windowSizeConfig;
            }
        }

        public ISpecialFolderRedirection SpecialFolderRedirectionConfig
        {
            get
            {
                return specialFolderRedirectionConfig;
            }
        }
    }
}
