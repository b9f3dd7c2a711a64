// Menu items built in code (csiMenu), the named image they show (ImageSource) and the program's named menus (edsMenu).
using System.Collections.Generic;
using System.Drawing;

namespace selbeZa
{
    /// <summary>
    /// Carries only an image name; nothing here loads the image.
    /// </summary>
    public class ImageSource
    {
        public string name;

        public ImageSource(string name)
        {
            this.name = name;
        }
    }

    public partial class csiMenu
    {
        public string text;
        public string tag;
        /// <summary>
        /// tooltip and url start as "", so constructors that don't set them leave them non-null.
        /// </summary>
        public string tooltip = "";
        public string url = "";
        public Image image;
        public Image large_image;
        public ImageSource imageSource;
        /// <summary>
        /// Items start enabled.
        /// </summary>
        public bool bEnabled = true;
        /// <summary>
        /// Each menu gets its own list of children.
        /// </summary>
        public List<csiMenu> items = new List<csiMenu>();

        public csiMenu(string text, string tag)
        {
            this.text = text;
            this.tag = tag;
        }

        public csiMenu(string text, string tag, ImageSource imageSource) : this(text, tag)
        {
            this.imageSource = imageSource;
        }

        public csiMenu(string text, string tag, string tooltip, ImageSource imageSource) : this(text, tag, imageSource)
        {
            this.tooltip = tooltip;
        }

        /// <summary>
        /// A null large image falls back to the small one, so both fields point to the same Image.
        /// </summary>
        public csiMenu(string text, string tag, Image image, Image large_image = null) : this(text, tag)
        {
            this.image = image;
            this.large_image = large_image ?? image;
        }

        /// <summary>
        /// The URL form chains through the image constructor, so it also falls back to the small
        /// image when large_image is null.
        /// </summary>
        public csiMenu(string text, string tag, Image image, Image large_image, string url) : this(text, tag, image, large_image)
        {
            this.url = url;
        }

        public csiMenu(string text, string tag, string tooltip, Image image, Image large_image) : this(text, tag, image, large_image)
        {
            this.tooltip = tooltip;
        }

        /// <summary>
        /// The copy has its own items list, but it holds the same child csiMenu objects and the
        /// same images: editing a child changes both menus, while adding or removing items changes
        /// only one.
        /// </summary>
        public csiMenu(csiMenu source) : this(source.text, source.tag)
        {
            tooltip = source.tooltip;
            url = source.url;
            image = source.image;
            large_image = source.large_image;
            imageSource = source.imageSource;
            bEnabled = source.bEnabled;
            items.AddRange(source.items);
        }
    }

    public partial class edsMenu
    {
        /// <summary>
        /// Nothing in this class creates these menus; each one stays null until it is assigned.
        /// </summary>
        public csiMenu resourceBarra;
        public csiMenu mnuList;
        public csiMenu mnuCadDisegna;
        public csiMenu mnuCadTrasforma;
        public csiMenu mnuCad3D;
        public csiMenu mainBarra;
        public csiMenu mnuCadFormato;
        public csiMenu mnuGeoCalc;
        public csiMenu mnuStruCalc;
        public csiMenu mnuCadGenerale;
        public csiMenu mnuCadVisualizza;
        public csiMenu mnuMainHelp;
        public csiMenu mnuCadModel;
        public csiMenu mnuMapModel;
        public csiMenu mnuHydroCalc;
        public csiMenu mnuTopoCalc;
        public csiMenu mnuCadStrumenti;
        public csiMenu mnuMainService;
        public csiMenu mnuCadModifica;
        public csiMenu mnuMainArchivi;
        public csiMenu mnuMain;
        public csiMenu mnuImpCalc;
        public csiMenu mnuTree;
        public csiMenu mnuStudioTools;
        public csiMenu mnuCadNavigator;
        public csiMenu mnuEdit;
        public csiMenu mnuEditNavigator;
        public csiMenu mnuMainView;
        public csiMenu mnuListFilters;
        public csiMenu mnuListCmd;
        public csiMenu mnuStruCalcHelp;
        public csiMenu mnuHydroCalcHelp;
        public csiMenu mnuGeoCalcApp;
        public csiMenu mnuImpCalcApp;
        public csiMenu mnuHydroCalcApp;
        public csiMenu mnuImpCalcHelp;
        public csiMenu mnuTopoCalcHelp;
        public csiMenu mnuStudioToolsHelp;
        public csiMenu mnuStruCalcApp;
        public csiMenu mnuTopoCalcApp;
        public csiMenu mnuStudioToolsApp;
        public csiMenu mnuMapCreate;
        public csiMenu mnuGeoCalcHelp;
        public csiMenu mnuCadCmd;
        public csiMenu mnuCadCreate;
        public csiMenu mnuCadSelection;
        public csiMenu mnuMapSelection;
        public csiMenu mnuTreeCmd;
        public csiMenu mnuEditCmd;
        public csiMenu mnuMapCmd;
    }
}
