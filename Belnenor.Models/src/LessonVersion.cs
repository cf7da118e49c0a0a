/*
 * Models one version of a lesson and pulls media URLs out of its steps and tips. GetImages and
 * GetVideos walk every step to list image or video URLs. UpdateVideoUrls rewrites video URLs in
 * place from a lookup map. GetLessonImagesAroundStepIndex gathers images only for steps near an
 * index, nearest first, through AddStepImagesUrls, and unlike the others it expects LessonSteps to
 * be set.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Belnenor.Models
{
    public class LessonVersion
    {
        public string Id { get; set; }
        public string LessonDefinitionId { get; set; }
        public string AlternativeTitle { get; set; }
        public string SubTitle { get; set; }
        public string Description { get; set; }
        public string CustomFinishText { get; set; }
        public LessonSettings LessonSettings { get; set; }
        public Resource InfoImage { get; set; }
        public Resource LogoImage { get; set; }
        public PositionLessonInfo LessonInfoPosition { get; set; }
        public Resource IngredientsImage { get; set; }
        public TimeSpan TimeToMake { get; set; }
        public List<LessonMaterial> Ingredients { get; set; }
        public Dictionary<int, string> LessonStepsGroups { get; set; }
        public List<LessonStep> LessonSteps { get; set; }
        public List<string> Creators { get; set; }
        public int ContentVersion { get; set; }
        public bool ShowGallery { get; set; }

        /// <summary>
        /// True only when IngredientsImage exists and its Url is neither null nor empty.
        /// </summary>
        public bool IsMaterialsStepExists {
            get { return IngredientsImage != null && !string.IsNullOrEmpty(IngredientsImage.Url); }
        }

        /// <summary>
        /// Collects images for the window from stepIdIndex - backStepsNumber to stepIdIndex +
        /// afterStepsNumber, nearest steps first: the step itself, then the next, the previous,
        /// forward to the window end, then backward to its start. For example, index 5 with back 3
        /// and after 2 visits 5, 6, 4, 7, 3, 2. Indices outside LessonSteps are skipped, and
        /// LessonSteps must not be null because AddStepImagesUrls reads its Count.
        /// </summary>
        public IList<string> GetLessonImagesAroundStepIndex(int stepIdIndex, int backStepsNumber, int afterStepsNumber)
        {
            var imageUrls = new List<string>();

            var firstImageStepIndex = stepIdIndex - backStepsNumber;
            var lastImageStepIndex = stepIdIndex + afterStepsNumber;

            // The step and both of its neighbours are always added, even when backStepsNumber or
            // afterStepsNumber is 0.
            AddStepImagesUrls(imageUrls, stepIdIndex);
            AddStepImagesUrls(imageUrls, stepIdIndex + 1);
            AddStepImagesUrls(imageUrls, stepIdIndex - 1);

            // Starts at +2 because +1 was added above; with afterStepsNumber below 2 the loop does
            // not run.
            for (var i = stepIdIndex + 2; i <= lastImageStepIndex; i++)
            {
                AddStepImagesUrls(imageUrls, i);
            }

            // The test i > firstImageStepIndex - 1 equals i >= firstImageStepIndex, so the first
            // step of the window is included.
            for (var i = stepIdIndex - 2; i > firstImageStepIndex - 1; i--)
            {
                AddStepImagesUrls(imageUrls, i);
            }

            // Drops URLs that repeat across steps, icons or tips.
            return imageUrls.Distinct().ToList();
        }

        /// <summary>
        /// Lists every image URL in the version: the info, logo and ingredients images, then each
        /// step's image resources, then each tip's ImageUrl and all of its image TipData entries.
        /// Tips are read only for steps whose Resources is not null. The top three images pass only
        /// a null check on the image object, and duplicates are kept. Unlike AddStepImagesUrls,
        /// this ignores StepIcons.
        /// </summary>
        public List<string> GetImages()
        {
            var images = new List<string>();

            if (this.InfoImage != null)
            {
                images.Add(this.InfoImage.Url);
            }

            if (LogoImage != null)
            {
                images.Add(LogoImage.Url);
            }

            if (IngredientsImage != null)
            {
                images.Add(IngredientsImage.Url);
            }

            if (LessonSteps != null && LessonSteps.Count > 0)
            {
                foreach (var step in LessonSteps)
                {
                    if (step.Resources != null)
                    {
                        images.AddRange(step.Resources.Where(p => p.Type == EResourceType.Image).Select(p => p.Url));
                        if (step.Tips != null)
                        {
                            foreach (var tip in step.Tips)
                            {
                                if (!string.IsNullOrEmpty(tip.ImageUrl))
                                {
                                    images.Add(tip.ImageUrl);
                                }

                                if (tip.TipData != null)
                                {
                                    images.AddRange(tip.TipData.Where(p => p.TipResource != null && p.TipResource.Type == EResourceType.Image).Select(p => p.TipResource.Url));
                                }
                            }
                        }
                    }
                }
            }

            return images;
        }

        /// <summary>
        /// Lists the URLs of Video and AutomaticVideo resources from each step and from its tips'
        /// TipData, in step order and with duplicates kept. Tips are read only for steps whose
        /// Resources is not null.
        /// </summary>
        public List<string> GetVideos()
        {
            var videos = new List<string>();

            if (LessonSteps != null && LessonSteps.Count > 0)
            {
                foreach (var step in LessonSteps)
                {
                    if (step.Resources != null)
                    {
                        videos.AddRange(step.Resources.Where(p => p.Type == EResourceType.Video || p.Type == EResourceType.AutomaticVideo).Select(p => p.Url));
                        if (step.Tips != null)
                        {
                            foreach (var tip in step.Tips)
                            {
                                if (tip.TipData != null)
                                {
                                    videos.AddRange(tip.TipData.Where(p => p.TipResource != null && (p.TipResource.Type == EResourceType.Video || p.TipResource.Type == EResourceType.AutomaticVideo)).Select(p => p.TipResource.Url));
                                }
                            }
                        }
                    }
                }
            }

            return videos;
        }

        /// <summary>
        /// Replaces in place each Video or AutomaticVideo URL, in step resources and tip data, that
        /// appears as a key in videoUrls with its mapped value; other URLs stay as they are. Each
        /// URL is looked up once, so mappings do not chain: if a.mp4 maps to b.mp4 and b.mp4 maps
        /// to c.mp4, a.mp4 becomes b.mp4. A null videoUrls, or a video with a null Url, throws on
        /// lookup.
        /// </summary>
        public void UpdateVideoUrls(Dictionary<string, string> videoUrls)
        {
            if (LessonSteps != null && LessonSteps.Count > 0)
            {
                // Both queries are lazy and run inside the loops below. Changing Url leaves Type
                // unchanged, so the filters still select the same items.
                var resources = LessonSteps.Where(p => p.Resources != null).SelectMany(p => p.Resources).Where(p => p.Type == EResourceType.Video || p.Type == EResourceType.AutomaticVideo);
                // Keeps only tips with at least one video TipData entry. The inner loop still
                // checks each entry, because a tip can mix video and non-video data.
                var tips = LessonSteps.Where(p => p.Tips != null).SelectMany(p => p.Tips).Where(p => p.TipData != null && p.TipData.Any(t => t.TipResource != null && (t.TipResource.Type == EResourceType.Video || t.TipResource.Type == EResourceType.AutomaticVideo)));

                foreach (var resource in resources)
                {
                    if (videoUrls.ContainsKey(resource.Url))
                    {
                        resource.Url = videoUrls[resource.Url];
                    }
                }

                foreach (var tip in tips)
                {
                    foreach (var tipData in tip.TipData)
                    {
                        if (tipData.TipResource != null)
                        {
                            if (tipData.TipResource.Type == EResourceType.Video || tipData.TipResource.Type == EResourceType.AutomaticVideo)
                            {
                                if (videoUrls.ContainsKey(tipData.TipResource.Url))
                                {
                                    tipData.TipResource.Url = videoUrls[tipData.TipResource.Url];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the image URLs of the step at stepIndex and does nothing when the index is out of
        /// range. It takes image-type resources, every step icon URL whatever its type, only the
        /// first TipData entry of each tip (when that entry is an image whose Url differs from the
        /// empty string), and each tip's non-empty ImageUrl.
        /// </summary>
        private void AddStepImagesUrls(List<string> imageUrls, int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < this.LessonSteps.Count)
            {
                var step = this.LessonSteps[stepIndex];

                if (step.Resources != null && step.Resources.Count > 0)
                {
                    imageUrls.AddRange(step.Resources.Where(p => p.Type == EResourceType.Image).Select(p => p.Url));
                }

                if (step.StepIcons != null && step.StepIcons.Count > 0)
                {
                    imageUrls.AddRange(step.StepIcons.Select(p => p.Url));
                }

                if (step.Tips != null && step.Tips.Count > 0)
                {
                    foreach (var tip in step.Tips)
                    {
                        if (tip.TipData != null && tip.TipData.Count > 0 && tip.TipData[0].TipResource != null &&
                            tip.TipData[0].TipResource.Type == EResourceType.Image &&
                            tip.TipData[0].TipResource.Url != string.Empty)
                        {
                            imageUrls.Add(tip.TipData[0].TipResource.Url);
                        }

                        if (!string.IsNullOrEmpty(tip.ImageUrl))
                        {
                            imageUrls.Add(tip.ImageUrl);
                        }
                    }
                }
            }
        }
    }
}
