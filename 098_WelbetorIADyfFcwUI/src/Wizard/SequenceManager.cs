/*
 * Holds the wizard's pages. The constructor loads every flow configuration from FcwSequenceUtility
 * and turns the Auto mode's configured sequences into SequenceModel objects, each starting with no
 * view. A page's view is cached in its model's Content: GetSequenceView returns the cached view or
 * gets a new one from FcwSequenceUtility, UpdateSequence stores or drops a cached view, and
 * ResetSequence drops every view except one page's. All of these methods share the one model list;
 * GetAllSequence hands out copies of that list, but the copies hold the same model objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.UI.Common;
using Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.UI.Wizard
{
    /// <summary>
    /// Manages all the registered sequences
    /// </summary>
    internal class SequenceManager
    {
        /// <summary>
        /// List of registered sequences per a domain
        /// </summary>
        private List<FlowConfiguration> configurationSequences;

        /// <summary>
        /// Sequences registered for the selected mode
        /// </summary>
        private IEnumerable<FlowConfigurationSequence> modeSelectedSequence;

        /// <summary>
        /// Sequence models of the wizard
        /// </summary>
        private List<SequenceModel> fcwSequences;

        public SequenceManager()
        {
            this.configurationSequences = new List<FlowConfiguration>();

            // Configurations must be loaded before GetSequences runs, because GetSequences builds
            // models only when configurations exist.
            GetAllFcwSequences();

            if (this.fcwSequences == null)
            {
                this.fcwSequences = new List<SequenceModel>();
                // Only the Auto mode's sequences become models here. Basic-mode configurations
                // stay in configurationSequences, but they never get a model in this list.
                this.fcwSequences.AddRange(this.GetSequences(FlowConfigModeType.Auto).ToList());
            }
        }

        /// <summary>
        /// Resets all the views except the current page
        /// </summary>
        /// <param name="currentPage"></param>
        public void ResetSequence(Guid currentPage)
        {
            // A null or empty list leaves nothing to do. Otherwise, each model whose PageId
            // differs from currentPage loses its cached view, and the next GetSequenceView call
            // for that page rebuilds it.
            if (this.fcwSequences != null)
            {
                if (this.fcwSequences.Count > 0)
                {
                    this.fcwSequences.ForEach(x =>
                    {
                        if (!x.PageId.Equals(currentPage))
                        {
                            if (x.Content != null)
                            {
                                x.Content = null;
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Updates the sequence container having unique id 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="view"></param>
        public void UpdateSequence(Guid id, FrameworkElement view = null)
        {
            if (view == null)
            {
                // The id must belong to a registered model, because the Find result is used
                // directly.
                var selectedPageModel = this.fcwSequences.Find(x => x.PageId == id);

                selectedPageModel.Content = null;
            }
            else
            {
                // With a view, the view is stored on every model with this id, but only where no
                // view is cached yet. An already cached view is kept, and the passed view is
                // ignored.
                this.fcwSequences.ForEach(x =>
                {
                    if (x.PageId == id)
                    {
                        if (x.Content == null)
                        {
                            x.Content = view;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Returns all the registered sequence models
        /// </summary>
        /// <returns></returns>
        public List<SequenceModel> GetAllSequence()
        {
            // Returns a new list, so adding or removing items does not change the manager's list.
            // The SequenceModel objects are shared, so a Content change made through either list
            // shows in both.
            return this.fcwSequences.ToList();
        }

        public SequenceModel GetSequenceModel(FlowConfigModeType mode)
        {
            SequenceModel sequenceModel = null;

            switch (mode)
            {
                case FlowConfigModeType.Auto:
                    break;

                case FlowConfigModeType.Basic:
                    break;
            }

            return sequenceModel;
        }

        /// <summary>
        /// Returns the registered Sequence by its page id
        /// </summary>
        /// <param name="pageId"></param>
        /// <returns></returns>
        public FrameworkElement GetSequenceView(Guid pageId)
        {
            FrameworkElement sequenceView = null;

            // Scans every model. If several models share the PageId, the last one with a cached
            // view wins.
            this.fcwSequences.ForEach(sm =>
            {
                if (sm.PageId == pageId)
                {
                    if (sm.Content != null)
                    {
                        sequenceView = sm.Content;
                    }
                }
            });

            if (sequenceView == null)
            {
                // A view made here is not cached. It is stored on the model only when a caller
                // passes it to UpdateSequence.
                sequenceView = FcwSequenceUtility.GetSequenceView(pageId);
            }

            return sequenceView;
        }

        /// <summary>
        /// Get the registered sequence models 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private IEnumerable<SequenceModel> GetSequences(FlowConfigModeType mode)
        {
            var sequences = new List<SequenceModel>();

            // With no configurations loaded, the result is an empty list.
            if (this.configurationSequences.Count > 0)
            {
                // Uses only the Sequences of the first configuration whose Mode matches, and
                // ignores later configurations with the same mode. The result is also kept in
                // modeSelectedSequence.
                this.modeSelectedSequence = this.configurationSequences
                              .Where(x => x.Mode == mode)
                              .Select<FlowConfiguration, IEnumerable<FlowConfigurationSequence>>(y => y.Sequences)
                              .FirstOrDefault();

                foreach (var item in modeSelectedSequence)
                {
                    // Each model gets the configured sequence's ID and Name, no view, and the
                    // requested mode.
                    sequences.Add(new SequenceModel(item.ID, item.Name, content: null, mode: mode));
                }
            }

            return sequences;
        }

        /// <summary>
        /// Check whether the next Sequence needs identifier based on identifier info
        /// </summary>
        /// <returns>Sequence id</returns>
        private Guid CheckNextSequence(List<IdentifierInfo> identifiers, FlowConfigModeType mode)
        {
            // Returns the ID of the first sequence, in the first configuration for this mode,
            // whose content identifiers include a match for identifiers[0]. Guid.Empty means no
            // match or no configurations. Only the first entry of identifiers is compared, so the
            // list needs at least one entry whenever any sequence declares identifiers.
            Guid sequenceId = Guid.Empty;

            if (this.configurationSequences != null && this.configurationSequences.Count() > 0)
            {
                var configuration = this.configurationSequences.Where(config => config.Mode == mode);
                var configurationSequence = new List<FlowConfigurationSequence>(configuration
                                                .Select<FlowConfiguration, IEnumerable<FlowConfigurationSequence>>(y => y.Sequences)
                                                .FirstOrDefault());

                foreach (var item in configurationSequence)
                {
                    if (item.ContentInfo != null && item.ContentInfo.Identifiers != null)
                    {
                        var isMatched = IsParamMatched(item.ContentInfo, identifiers[0]);

                        if (isMatched)
                        {
                            sequenceId = item.ID;
                            break;
                        }
                    }
                }
            }

            return sequenceId;
        }

        /// <summary>
        /// Checks whether identifier match with content info identifier
        /// </summary>
        /// <param name="contentInfo"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        private bool IsParamMatched(SequenceContentInfo contentInfo, IdentifierInfo identifier)
        {
            bool status = false;

            // True as soon as any identifier matches on both Value and Parameter. Matching only
            // one of the two is not enough; for example, the same Parameter with a different Value
            // does not count.
            foreach (var item in contentInfo.Identifiers)
            {
                if (item.Value.Equals(identifier.Value) && item.Parameter.Equals(identifier.Parameter))
                {
                    status = true;
                    break;
                }
            }

            return status;
        }

        private void GetAllFcwSequences()
        {
            // Appends to the existing list, which the constructor creates empty just before this
            // call, so each configuration appears once.
            configurationSequences.AddRange(FcwSequenceUtility.GetFlowConfigurationSequences());
        }
    }
}
