/*
 * Builds the list of wizard steps from flow configurations and caches each step's loaded view. The
 * constructor loads configurations once through FcwSequenceUtility, then creates one SequenceModel
 * without content per configured step, Auto mode first and Basic after. GetSequenceView returns a
 * step's cached view or loads a new one, and UpdateSequence stores or drops a cached view.
 * GetAllSequence hands out copies of the list that share the SequenceModel objects, so cache
 * changes made here are seen by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.UI.Common;
using Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes;

namespace Welbetor.IA.Fcw.UI.Wizard
{
    internal class SequenceManager
    {
        /// <summary>
        /// Filled once by GetAllFcwSequences in the constructor.
        /// </summary>
        private List<FlowConfiguration> configurationSequences;
        private IEnumerable<FlowConfigurationSequence> modeSelectedSequence;
        private List<SequenceModel> fcwSequences;

        public SequenceManager()
        {
            configurationSequences = new List<FlowConfiguration>();
            GetAllFcwSequences();

            // fcwSequences is still null at this point, so the step list is always built here.
            if (fcwSequences == null)
            {
                fcwSequences = new List<SequenceModel>();
                // Only the first configuration of each mode contributes steps, since GetSequences
                // takes FirstOrDefault.
                fcwSequences.AddRange(GetSequences(FlowConfigModeType.Auto).ToList());
                fcwSequences.AddRange(GetSequences(FlowConfigModeType.Basic).ToList());
            }
        }

        /// <summary>
        /// Reset the sequence to its original stage
        /// </summary>
        /// <param name="currentPage"></param>
        public void ResetSequence(Guid currentPage)
        {
            if (fcwSequences != null)
            {
                fcwSequences.ForEach(
                    x =>
                    {
                        // Clears the cached views of all steps except the one with the given id.
                        if (x != null && x.PageId != currentPage && x.Content != null)
                        {
                            x.Content = null;
                        }
                    });
            }
        }

        public void UpdateSequence(Guid id, System.Windows.FrameworkElement fe = null)
        {
            SequenceModel sequence;

            if (fcwSequences == null)
            {
                return;
            }

            // A null view means the first step with this id has its cached view dropped.
            if (fe == null)
            {
                sequence = fcwSequences.Find(x => x.PageId == id);
                if (sequence != null)
                {
                    sequence.Content = null;
                }
            }
            else
            {
                fcwSequences.ForEach(
                x =>
                {
                    // Only fills an empty cache, so a view already stored is never replaced; every
                    // step with the id is considered.
                    if (x.PageId == id && x.Content == null)
                    {
                        x.Content = fe;
                    }
                });
            }
        }

        /// <summary>
        /// GetAllSequences
        /// </summary>
        /// <returns></returns>
        public List<SequenceModel> GetAllSequence()
        {
            if (fcwSequences == null)
            {
                return null;
            }
            // Shallow copy: a new list holding the same SequenceModel objects, so Content changes
            // made here appear in the view model's collection.
            return fcwSequences.ToList();
        }

        public System.Windows.FrameworkElement GetSequenceView(Guid pageId)
        {
            System.Windows.FrameworkElement sequenceView = null;

            if (fcwSequences == null)
            {
                return sequenceView;
            }

            // If several steps share the id, the last one with content wins.
            fcwSequences.ForEach(
                (SequenceModel sm) =>
                {
                    if (sm != null && sm.PageId == pageId)
                    {
                        if (sm.Content != null)
                        {
                            sequenceView = sm.Content;
                        }
                    }
                });

            if (sequenceView == null)
            {
                // A freshly loaded view is not cached here; callers store it through
                // UpdateSequence.
                sequenceView = FcwSequenceUtility.GetSequenceView(pageId);
            }
            return sequenceView;
        }

        /// <summary>
        /// Get Sequences based on mode
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private IEnumerable<SequenceModel> GetSequences(FlowConfigModeType mode)
        {
           var sequence = new List<SequenceModel>();             
            if (configurationSequences != null)
            {
                // Only the first configuration with a matching mode is used; later ones with the
                // same mode are ignored.
                modeSelectedSequence = configurationSequences.Where(x => x.Mode == mode).Select(y => y.Sequences).FirstOrDefault();
                if (modeSelectedSequence != null)
                {
                    foreach (FlowConfigurationSequence model in modeSelectedSequence)
                    {
                        if (model != null)
                        {
                            // Steps start with no content; views are attached later through
                            // UpdateSequence.
                            sequence.Add(new SequenceModel(model.ID, model.Name, null, mode, null));
                        }
                    }
                }
            }
            return sequence;
        }

        /// <summary>
        /// CheckNextSequence
        /// </summary>
        /// <param name="identifiers"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private Guid CheckNextSequence(List<IdentifierInfo> identifiers, FlowConfigModeType mode)
        {
            // Stays Guid.Empty when no step of the mode matches.
            var id = Guid.Empty;
            if (configurationSequences != null && configurationSequences.Count() > 0)
            {
                var data = new List<FlowConfigurationSequence>(configurationSequences.Where(config => config.Mode == mode).Select(y => y.Sequences).FirstOrDefault());
                foreach (var sequence in data)
                {
                    if (sequence.ContentInfo != null && sequence.ContentInfo.Identifiers != null)
                    {
                        // Only the first entry of identifiers is compared against each step.
                        bool matched = IsParamMatched(sequence.ContentInfo, identifiers[0]);
                        if (matched)
                        {
                            id = sequence.ID;
                            break;
                        }
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// IsParamMatched
        /// </summary>
        /// <param name="contentInfo"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        private bool IsParamMatched(SequenceContentInfo contentInfo, IdentifierInfo identifier)
        {
            bool isMatched = false;
            if (contentInfo != null && contentInfo.Identifiers != null)
            {
                if (identifier == null)
                {
                    return isMatched;
                }

                foreach (var sequenceIdentifier in contentInfo.Identifiers)
                {
                    // A match needs both Value and Parameter equal to the given identifier,
                    // compared with the step identifier's own Equals.
                    if (sequenceIdentifier != null && sequenceIdentifier.Parameter != null && sequenceIdentifier.Value.Equals(identifier.Value) && sequenceIdentifier.Parameter.Equals(identifier.Parameter))
                    {
                        isMatched = true;
                        break;
                    }
                }
            }
            return isMatched;
        }

        /// <summary>
        /// Load all flow configuration sequences
        /// </summary>
        private void GetAllFcwSequences()
        {
            if (configurationSequences != null)
            {
                // Appended to the list created in the constructor, so configurations are loaded
                // once per manager.
                IEnumerable<FlowConfiguration> configurations = FcwSequenceUtility.GetFlowConfigurationSequences();
                configurationSequences.AddRange(configurations);
            }
        }
    }
}
