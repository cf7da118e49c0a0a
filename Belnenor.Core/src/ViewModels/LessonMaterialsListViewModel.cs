using System;
using System.Collections.Generic;
using System.Linq;
using Belnenor.Core.Data;
using Belnenor.Models;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// View model for a lesson's materials. When the current lesson is null, both lists stay null
    /// and every count property throws.
    /// </summary>
    public class LessonMaterialsListViewModel : TranslatableViewModel
    {
        private readonly IAppConfigurationData configurationData;
        private EMaterialType selectedMaterialType;
        private IEnumerable<LessonMaterial> materials;
        private IEnumerable<LessonMaterial> tools;
        private string materialsImageUrl;
        private int selectedMaterialIndex;

        public LessonMaterialsListViewModel(IUserState userState, IAppConfigurationData configurationData)
        {
            this.configurationData = configurationData;
            var currentLesson = userState.GetCurrentLesson();
            if (currentLesson != null)
            {
                materials = currentLesson.Ingredients.Where(p => p.Type == EMaterialType.Ingredients).ToList();
                tools = currentLesson.Ingredients.Where(p => p.Type == EMaterialType.Tools).ToList();
                // Without positioned items, markers are numbered in one sequence, tools after
                // materials. For example, 3 materials and 2 tools give 1–3 and 4–5. The markers
                // are written onto the shared LessonMaterial objects.
                if (!MaterialsBulletsEnabled)
                {
                    var i = 1;
                    foreach (var lessonMaterial in materials)
                    {
                        lessonMaterial.Marker = i.ToString();
                        i += 1;
                    }
                    foreach(var lessonMaterial in tools)
                    {
                        lessonMaterial.Marker = i.ToString();
                        i += 1;
                    }
                }

                if (currentLesson.IngredientsImage != null)
                {
                    materialsImageUrl = currentLesson.IngredientsImage.Url;
                }
            }
        }

        /// <summary>
        /// A step's own materials, split the same way; no markers, image or configuration.
        /// </summary>
        public LessonMaterialsListViewModel(List<LessonMaterial> stepMaterials)
        {
            materials = stepMaterials.Where(p => p.Type == EMaterialType.Ingredients).ToList();
            tools = stepMaterials.Where(p => p.Type == EMaterialType.Tools).ToList();
        }

        public bool IsMaterialsListAvailable => materials.Count() + tools.Count() > 0;

        public string MaterialsImageUrl => materialsImageUrl;

        public IEnumerable<LessonMaterial> LessonMaterials => materials;

        public int LessonMaterialsCount => materials.Count();
        
        /// <summary>
        /// True only when no material or tool has both X and Y greater than 0.
        /// </summary>
        public bool MaterialsBulletsEnabled => materials.Any(p => p.X > 0 && p.Y > 0) == false && tools.Any(p => p.X > 0 && p.Y > 0) == false;

        public bool DisableTitles => configurationData.ApplicationConfiguration.DisableMaterialsTitles;

        public IEnumerable<LessonMaterial> Tools => tools;

        public int LessonToolsCount => tools.Count();

        public int SelectedMaterialIndex
        {
            get => selectedMaterialIndex;
            set
            {
                selectedMaterialIndex =  value;
                RaisePropertyChanged(() => SelectedMaterialIndex);
            }
        }

        public EMaterialType SelectedMaterialType
        {
            get => selectedMaterialType;
            set
            {
                selectedMaterialType = value;
                RaisePropertyChanged(() => SelectedMaterialType);
            }
        }
    }
}
