using System.Collections.Generic;
using System.Linq;
using Belnenor.Core.Data;
using Belnenor.Models;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// Splits one list of lesson materials into ingredients and tools for a single step.
    /// </summary>
    public class LessonStepMaterialsViewModel : TranslatableViewModel
    {
        public bool DisableTitles { get; set; }

        public List<LessonMaterial> Materials { get; set; }

        public List<LessonMaterial> Tools { get; set; }

        /// <summary>
        /// These counts throw if the parameterless constructor was used or a null list was passed,
        /// since both lists stay null then.
        /// </summary>
        public int MaterialsCount => Materials.Count;

        public int ToolsCount => Tools.Count;

        public LessonStepMaterialsViewModel()
        {
            
        }

        public LessonStepMaterialsViewModel(IAppConfigurationData configurationData, List<LessonMaterial> materials)
        {
            DisableTitles = configurationData.ApplicationConfiguration.DisableMaterialsTitles;
            Materials = materials?.Where(p => p.Type == EMaterialType.Ingredients).ToList();
            Tools = materials?.Where(p => p.Type == EMaterialType.Tools).ToList();
        }
    }
}
