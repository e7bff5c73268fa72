using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.UI.Common;
using Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes;

namespace Welbetor.IA.ExpandFcw.UI.Wizard
{
    /// <summary>
    /// Sequence Manager class
    /// </summary>
    public class SequenceManager
    {
        /// <summary>
        /// maintains a list of Sequence configurations
        /// </summary>
        private readonly List<FlowConfiguration> configurationSequences;

        /// <summary>
        /// The sequences selected for the mode
        /// </summary>
        private IEnumerable<FlowConfigurationSequence> modeSelectedSequence;

        /// <summary>
        /// FCW sequences
        /// </summary>
        private readonly List<SequenceModel> fcwSequences;

        /// <summary>
        /// Builds the view of a page that has no cached view (the wizard's sequence utility)
        /// </summary>
        private readonly Func<Guid, FrameworkElement> buildSequenceView;

        /// <summary>
        /// Constructor for Sequence Manager
        /// </summary>
        /// <param name="flowConfigurations">The wizard's flow configurations</param>
        /// <param name="buildSequenceView">Builds the view of a page</param>
        public SequenceManager(IEnumerable<FlowConfiguration> flowConfigurations, Func<Guid, FrameworkElement> buildSequenceView)
        {
            this.buildSequenceView = buildSequenceView;
            // Must be created before GetAllFcwSequences runs, since that method returns early when
            // this list is null.
            configurationSequences = new List<FlowConfiguration>();
            GetAllFcwSequences(flowConfigurations);
            // fcwSequences is readonly and assigned only here, so this check is always true in the
            // constructor; it is kept as a guard.
            if (fcwSequences == null)
            {
                fcwSequences = new List<SequenceModel>();
                // Auto pages are added before Basic pages, so the filtered view's positions
                // follow this order within each mode.
                fcwSequences.AddRange(GetSequences(FlowConfigModeType.Auto).ToList());
                fcwSequences.AddRange(GetSequences(FlowConfigModeType.Basic).ToList());
            }
        }

        /// <summary>
        /// Reset the Sequence by removing the contents except the current page
        /// </summary>
        /// <param name="currentPage">The current page</param>
        public void ResetSequence(Guid currentPage)
        {
            if (fcwSequences != null)
            {
                // Drops every cached view except the current page's, so other pages are rebuilt on
                // their next visit while the visible page stays alive.
                fcwSequences.ForEach(x =>
                {
                    if (x != null && x.PageId != currentPage)                
                    {
                        if (x.Content != null)
                        {
                            x.Content = null;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// To update view in sequence.
        /// </summary>
        /// <param name="id">The PageId</param>
        /// <param name="fe">Content</param>
        public void UpdateSequence(Guid id, FrameworkElement fe = null)
        {
            if (fcwSequences == null)
            {
                return;
            }
            
            // A null element means "forget the cached view" for this page; a non-null element is
            // only stored when the slot is empty, so an existing view is never replaced.
            if (fe == null)
            {
                SequenceModel seq = fcwSequences.Find(x => x.PageId == id);
                if (seq != null)
                {
                    seq.Content = null;
                }
            }
            else 
            {
                fcwSequences.ForEach(x =>
                {
                    if (x.PageId == id)
                    {
                        if (x.Content == null)
                        {
                            x.Content = fe;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Gets all SequenceInfo from sequence manager
        /// </summary>
        /// <returns>Returns all Sequence</returns>
        public List<SequenceModel> GetAllSequence()
        {
            // Returns a shallow copy so callers can reorder or wrap the list without changing the
            // manager's own list; the SequenceModel items are shared.
            List<SequenceModel> sequences = fcwSequences;

            if (sequences == null)
            {
                return null;
            }

            return sequences.ToList();
        }

        /// <summary>
        /// Gets the Sequence from sequence manager
        /// </summary>
        /// <param name="pageId">The PageId</param>
        /// <returns>Returns the frameworkelement</returns>
        public FrameworkElement GetSequenceView(Guid pageId)
        {
            FrameworkElement view = null;
            if (fcwSequences == null)
            {
                return null;
            }

            // If several entries share the page id, the last one with content wins.
            fcwSequences.ForEach(sm =>
            {
                if (sm != null)
                {
                    if (sm.PageId == pageId)
                    {
                        if (sm.Content != null)
                        {
                            view = sm.Content;
                        }
                    }
                }
            });
            // Falls back to building the view when no cached content exists, so callers get a view
            // whenever the utility can produce one.
            return view ?? buildSequenceView(pageId);
        }

        /// <summary>
        /// Gets the sequences.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>Sequence model</returns>
        private IEnumerable<SequenceModel> GetSequences(FlowConfigModeType mode)
        {
            var sequences = new List<SequenceModel>();
            if (configurationSequences == null)
	        {
		        return sequences;
	        }

            // Only the first configuration with a matching mode is used; later configurations for
            // the same mode are ignored.
            modeSelectedSequence =
                configurationSequences.Where(x => x.Mode == mode).Select(y => y.Sequences).FirstOrDefault();

            if (modeSelectedSequence == null)
            {
                return sequences;
            }

            // Content and image start as null; views are created lazily through GetSequenceView.
            sequences.AddRange(
               modeSelectedSequence.Where(sq => sq != null)
                   .Select(sq => new SequenceModel(sq.ID, sq.Name, null, mode, null)));

            return sequences;
        }

        /// <summary>
        /// Checks for next sequence.
        /// </summary>
        /// <param name="identifiers">The identifiers.</param>
        /// <param name="mode">The mode.</param>
        /// <returns> Sequence Guid </returns>
        private Guid CheckNextSequence(List<IdentifierInfo> identifiers, FlowConfigModeType mode)
        {
            Guid nextSequence = Guid.Empty;
            if (configurationSequences != null && configurationSequences.Any())
            {
                // FirstOrDefault can yield null here when no configuration has this mode, and the
                // List constructor throws on a null collection.
                var configSequences = new List<FlowConfigurationSequence>(configurationSequences.Where(config => config.Mode == mode)
                            .Select(x => x.Sequences).FirstOrDefault());
                
                foreach (var curSequence in configSequences)
                {
                    if ((curSequence.ContentInfo != null) && (curSequence.ContentInfo.Identifiers != null))
                    {
                        // Only the first identifier is compared; an empty list makes the indexer
                        // throw.
                        if (IsParamMatched(curSequence.ContentInfo, identifiers[0]))
                        {
                            nextSequence = curSequence.ID;
                            break;
                        }
                    }
                }
            }
            
            return nextSequence;
        }

        /// <summary>
        /// Determines whether [is param matched] [the specified content information].
        /// </summary>
        /// <param name="contentInfo">The content information.</param>
        /// <param name="identifier">The identifier.</param>
        /// <returns> true/false </returns>
        private static bool IsParamMatched(SequenceContentInfo contentInfo, IdentifierInfo identifier)
        {
            if (contentInfo != null && contentInfo.Identifiers != null)
            {
                if (identifier != null)
                {
                    // Items with a null Parameter are skipped; Value is compared with Equals, so a
                    // null Value on a stored item throws.
                    return contentInfo.Identifiers.Where(info => info != null && info.Parameter != null).Any(
                        info => info.Value.Equals(identifier.Value) && info.Parameter.Equals(identifier.Parameter));
                }
            }

            return false;
        }

        /// <summary>
        /// Gets all FCW sequences.
        /// </summary>
        /// <param name="flowConfigurations">The wizard's flow configurations</param>
        private void GetAllFcwSequences(IEnumerable<FlowConfiguration> flowConfigurations)
        {
            if (configurationSequences == null)
            {
                return;
            }

            configurationSequences.AddRange(flowConfigurations);
        }
    }
}
