/*
 * Declares the AutoMapper maps between DTO types and the app's model types; App adds this profile
 * as the only one in the static mapper. The course, user, project, kit, menu and configuration
 * maps run one way, from DTO to model. The lesson and resource maps also run back from model to
 * DTO.
 */
using AutoMapper;

using Belnenor.Models.DTO;
using Belnenor.Models;

namespace Belnenor.Core
{
    class DtoMappingProfile : Profile
    {
        public DtoMappingProfile()
        {
            CreateMap<CourseDto, Course>();
            CreateMap<CourseAccessDataDto, CourseAccessData>();
            CreateMap<DynamicCourseMapDto, DynamicCourseMap>();
            CreateMap<LessonsCourseMapDto, LessonsCourseMap>();
            // Include makes a CourseMap mapping pick the DynamicCourseMap or LessonsCourseMap map
            // when the source object is one of those derived DTOs, so the derived fields are
            // carried over instead of only the base ones.
            CreateMap<CourseMapDto, CourseMap>()
                    .Include<DynamicCourseMapDto, DynamicCourseMap>()
                    .Include<LessonsCourseMapDto, LessonsCourseMap>();

            CreateMap<DefaultCourseNavigationDto, DefaultCourseNavigation>();
            CreateMap<DefaultCourseNavigationItemDto, DefaultCourseNavigationItem>();

            // ReverseMap also creates the model-to-DTO map, so lesson data in these model types
            // can be converted back into DTOs.
            CreateMap<LessonDefinitionDto, LessonDefinition>().ReverseMap();
            CreateMap<LessonsCourseMapItemDto, LessonsCourseMapItem>().ReverseMap();
            CreateMap<DynamicCourseMapItemDto, DynamicCourseMapItem>().ReverseMap();
            CreateMap<LessonStepDto, LessonStep>().ReverseMap();
            CreateMap<LessonVersionDto, LessonVersion>().ReverseMap();
            CreateMap<LessonSettingsDto, LessonSettings>().ReverseMap();
            CreateMap<LessonMaterialDto, LessonMaterial>().ReverseMap();
            CreateMap<LessonStepExtraDataDto, LessonStepExtraData>().ReverseMap();
            CreateMap<ExtraDataMaterialsDto, ExtraDataMaterials>().ReverseMap();
            CreateMap<MaterialPurchaseOptionDto, MaterialPurchaseOption>().ReverseMap();
            CreateMap<LessonInfoPositionDto, PositionLessonInfo>().ReverseMap();
            CreateMap<PositionResourceDto, PositionResource>().ReverseMap();
            CreateMap<PositionTextDto, PositionText>().ReverseMap();
            CreateMap<PositionTipDto, PositionTip>().ReverseMap();
            CreateMap<ResourceDto, Resource>().ReverseMap();

            CreateMap<UserBasicDataDto, UserBasicData>();
            CreateMap<UserDto, User>();
            CreateMap<UserStatsDto, UserStats>();

            CreateMap<UserProjectDto, UserProject>();
            // Two source types map to UserProject, so both a peer's project DTO and the user's own
            // project DTO become the same model type.
            CreateMap<PeerUserProjectDto, UserProject>();
            CreateMap<UserProjectResourceDto, UserProjectResource>();
            CreateMap<UserProjectCommentDto, UserProjectComment>();

            CreateMap<XpGroupDto, XpGroup>();
            CreateMap<XpLevelDto, XpLevel>();

            CreateMap<KitDto, Kit>();
            CreateMap<KitSuggestionDto, KitSuggestion>();

            CreateMap<ShopConfigurationDto, ShopConfiguration>();

            CreateMap<ApplicationConfigurationDto, ApplicationConfiguration>();

            CreateMap<MainMenuDto, MainMenu>();
            CreateMap<MainMenuItemDto, MainMenuItem>();
        }
    }
}
