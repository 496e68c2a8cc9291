/*
 * Declares, for each asynchronous operation, a handler delegate and a matching event-args class
 * derived from AsyncCompletedEventArgs, following the event-based asynchronous pattern. Each args
 * class is built only through its internal constructor, which passes the exception, cancellation
 * flag and user state to the base class. Handlers read Error to see whether the call failed,
 * Cancelled to see whether it stopped early, and UserState to match the completion to the call
 * that began it. Each delegate accepts only its own args type, so a handler cannot be attached to
 * another operation's event by mistake.
 */
namespace Draridex.Commons.MantisReference
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Handler signature for the completion event of the mc_version call.
    /// </summary>
    public delegate void mc_versionCompletedEventHandler(object sender, mc_versionCompletedEventArgs e);

    public partial class mc_versionCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The base stores exception as Error; a null Error means the call succeeded.
        /// </summary>
        internal mc_versionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Typed handler for mc_enum_status completion; sender is the object raising the event.
    /// </summary>
    public delegate void mc_enum_statusCompletedEventHandler(object sender, mc_enum_statusCompletedEventArgs e);

    public partial class mc_enum_statusCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Internal, so only this assembly creates these args; subscribers only read them.
        /// </summary>
        internal mc_enum_statusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler shape for mc_enum_priorities completion, following the usual sender-and-args
    /// convention.
    /// </summary>
    public delegate void mc_enum_prioritiesCompletedEventHandler(object sender, mc_enum_prioritiesCompletedEventArgs e);

    public partial class mc_enum_prioritiesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled becomes true when the call stopped before finishing; check it before using
        /// anything else.
        /// </summary>
        internal mc_enum_prioritiesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature that mc_enum_severities completion handlers must match exactly.
    /// </summary>
    public delegate void mc_enum_severitiesCompletedEventHandler(object sender, mc_enum_severitiesCompletedEventArgs e);

    public partial class mc_enum_severitiesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// UserState returns the token passed when this call started, unchanged.
        /// </summary>
        internal mc_enum_severitiesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion handler type for mc_enum_reproducibilities; its args are strongly typed.
    /// </summary>
    public delegate void mc_enum_reproducibilitiesCompletedEventHandler(object sender, mc_enum_reproducibilitiesCompletedEventArgs e);

    public partial class mc_enum_reproducibilitiesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The base method RaiseExceptionIfNecessary throws InvalidOperationException when
        /// Cancelled is true.
        /// </summary>
        internal mc_enum_reproducibilitiesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler signature for the mc_enum_projections completion event.
    /// </summary>
    public delegate void mc_enum_projectionsCompletedEventHandler(object sender, mc_enum_projectionsCompletedEventArgs e);

    public partial class mc_enum_projectionsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// RaiseExceptionIfNecessary wraps a non-null Error in a TargetInvocationException and
        /// throws it.
        /// </summary>
        internal mc_enum_projectionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handlers for mc_enum_etas completion receive these specific args, not plain EventArgs.
    /// </summary>
    public delegate void mc_enum_etasCompletedEventHandler(object sender, mc_enum_etasCompletedEventArgs e);

    public partial class mc_enum_etasCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error, Cancelled and UserState all come straight from these arguments.
        /// </summary>
        internal mc_enum_etasCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion delegate for mc_enum_resolutions; any number of handlers may subscribe to it.
    /// </summary>
    public delegate void mc_enum_resolutionsCompletedEventHandler(object sender, mc_enum_resolutionsCompletedEventArgs e);

    public partial class mc_enum_resolutionsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error holds the exception that ended the call, and is null on success.
        /// </summary>
        internal mc_enum_resolutionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for handling completion of mc_enum_access_levels.
    /// </summary>
    public delegate void mc_enum_access_levelsCompletedEventHandler(object sender, mc_enum_access_levelsCompletedEventArgs e);

    public partial class mc_enum_access_levelsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// UserState lets one handler tell apart several overlapping calls of this operation.
        /// </summary>
        internal mc_enum_access_levelsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler type for mc_enum_project_status completion notifications.
    /// </summary>
    public delegate void mc_enum_project_statusCompletedEventHandler(object sender, mc_enum_project_statusCompletedEventArgs e);

    public partial class mc_enum_project_statusCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A true cancelled flag marks a call that did not run to completion.
        /// </summary>
        internal mc_enum_project_statusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion handler signature for mc_enum_project_view_states.
    /// </summary>
    public delegate void mc_enum_project_view_statesCompletedEventHandler(object sender, mc_enum_project_view_statesCompletedEventArgs e);

    public partial class mc_enum_project_view_statesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Internal constructor, so code outside this assembly cannot build these args.
        /// </summary>
        internal mc_enum_project_view_statesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature matched by handlers of mc_enum_view_states completion.
    /// </summary>
    public delegate void mc_enum_view_statesCompletedEventHandler(object sender, mc_enum_view_statesCompletedEventArgs e);

    public partial class mc_enum_view_statesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error, when set, is the exception that ended the call.
        /// </summary>
        internal mc_enum_view_statesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Delegate type for mc_enum_custom_field_types completion events.
    /// </summary>
    public delegate void mc_enum_custom_field_typesCompletedEventHandler(object sender, mc_enum_custom_field_typesCompletedEventArgs e);

    public partial class mc_enum_custom_field_typesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Passing null for userState leaves UserState null for the handler.
        /// </summary>
        internal mc_enum_custom_field_typesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler shape for mc_enum_get completion; sender is the object that raised it.
    /// </summary>
    public delegate void mc_enum_getCompletedEventHandler(object sender, mc_enum_getCompletedEventArgs e);

    public partial class mc_enum_getCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Check Error and Cancelled before acting on this call's completion.
        /// </summary>
        internal mc_enum_getCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion handler type for mc_issue_exists.
    /// </summary>
    public delegate void mc_issue_existsCompletedEventHandler(object sender, mc_issue_existsCompletedEventArgs e);

    public partial class mc_issue_existsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Derives from AsyncCompletedEventArgs, which in turn derives from EventArgs.
        /// </summary>
        internal mc_issue_existsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature that mc_issue_get completion handlers follow.
    /// </summary>
    public delegate void mc_issue_getCompletedEventHandler(object sender, mc_issue_getCompletedEventArgs e);

    public partial class mc_issue_getCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled and Error reach the handler exactly as passed here.
        /// </summary>
        internal mc_issue_getCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Delegate for mc_issue_get_biggest_id completion notifications.
    /// </summary>
    public delegate void mc_issue_get_biggest_idCompletedEventHandler(object sender, mc_issue_get_biggest_idCompletedEventArgs e);

    public partial class mc_issue_get_biggest_idCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The userState object is handed through by reference, not copied.
        /// </summary>
        internal mc_issue_get_biggest_idCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler type for completion of mc_issue_get_id_from_summary.
    /// </summary>
    public delegate void mc_issue_get_id_from_summaryCompletedEventHandler(object sender, mc_issue_get_id_from_summaryCompletedEventArgs e);

    public partial class mc_issue_get_id_from_summaryCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A non-null exception argument makes Error report that the call failed.
        /// </summary>
        internal mc_issue_get_id_from_summaryCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for handlers of mc_issue_add completion.
    /// </summary>
    public delegate void mc_issue_addCompletedEventHandler(object sender, mc_issue_addCompletedEventArgs e);

    public partial class mc_issue_addCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The internal constructor keeps creation of these args inside this assembly.
        /// </summary>
        internal mc_issue_addCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion delegate for mc_issue_update, taking sender and typed args.
    /// </summary>
    public delegate void mc_issue_updateCompletedEventHandler(object sender, mc_issue_updateCompletedEventArgs e);

    public partial class mc_issue_updateCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// RaiseExceptionIfNecessary is protected, so only derived classes can call it.
        /// </summary>
        internal mc_issue_updateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler signature for mc_issue_delete completion.
    /// </summary>
    public delegate void mc_issue_deleteCompletedEventHandler(object sender, mc_issue_deleteCompletedEventArgs e);

    public partial class mc_issue_deleteCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error is null and Cancelled false when the call completed normally.
        /// </summary>
        internal mc_issue_deleteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Delegate that handlers match when mc_issue_note_add completes.
    /// </summary>
    public delegate void mc_issue_note_addCompletedEventHandler(object sender, mc_issue_note_addCompletedEventArgs e);

    public partial class mc_issue_note_addCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// UserState ties this completion back to the call that started it.
        /// </summary>
        internal mc_issue_note_addCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler type for mc_issue_note_delete completion events.
    /// </summary>
    public delegate void mc_issue_note_deleteCompletedEventHandler(object sender, mc_issue_note_deleteCompletedEventArgs e);

    public partial class mc_issue_note_deleteCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The base keeps exception, cancelled and userState as read-only properties.
        /// </summary>
        internal mc_issue_note_deleteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for mc_issue_relationship_add completion handlers.
    /// </summary>
    public delegate void mc_issue_relationship_addCompletedEventHandler(object sender, mc_issue_relationship_addCompletedEventArgs e);

    public partial class mc_issue_relationship_addCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled mirrors the cancelled argument exactly; nothing else sets it.
        /// </summary>
        internal mc_issue_relationship_addCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion delegate type for mc_issue_relationship_delete.
    /// </summary>
    public delegate void mc_issue_relationship_deleteCompletedEventHandler(object sender, mc_issue_relationship_deleteCompletedEventArgs e);

    public partial class mc_issue_relationship_deleteCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Only code in this assembly can construct these completion args.
        /// </summary>
        internal mc_issue_relationship_deleteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler shape for mc_issue_attachment_add completion.
    /// </summary>
    public delegate void mc_issue_attachment_addCompletedEventHandler(object sender, mc_issue_attachment_addCompletedEventArgs e);

    public partial class mc_issue_attachment_addCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A null exception leaves Error null, so no failure is reported.
        /// </summary>
        internal mc_issue_attachment_addCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature matched by mc_issue_attachment_delete completion handlers.
    /// </summary>
    public delegate void mc_issue_attachment_deleteCompletedEventHandler(object sender, mc_issue_attachment_deleteCompletedEventArgs e);

    public partial class mc_issue_attachment_deleteCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error and Cancelled are both read through the base class properties.
        /// </summary>
        internal mc_issue_attachment_deleteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Delegate for mc_issue_attachment_get completion notifications.
    /// </summary>
    public delegate void mc_issue_attachment_getCompletedEventHandler(object sender, mc_issue_attachment_getCompletedEventArgs e);

    public partial class mc_issue_attachment_getCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Handlers read UserState to learn which mc_issue_attachment_get call finished.
        /// </summary>
        internal mc_issue_attachment_getCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler type for mc_project_add completion.
    /// </summary>
    public delegate void mc_project_addCompletedEventHandler(object sender, mc_project_addCompletedEventArgs e);

    public partial class mc_project_addCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Carries the exception, cancellation flag and caller's token into the base.
        /// </summary>
        internal mc_project_addCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for mc_project_delete completion handlers.
    /// </summary>
    public delegate void mc_project_deleteCompletedEventHandler(object sender, mc_project_deleteCompletedEventArgs e);

    public partial class mc_project_deleteCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Internal constructor; subscribers receive instances already built.
        /// </summary>
        internal mc_project_deleteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion delegate for mc_project_get_issues, with sender and typed args.
    /// </summary>
    public delegate void mc_project_get_issuesCompletedEventHandler(object sender, mc_project_get_issuesCompletedEventArgs e);

    public partial class mc_project_get_issuesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error reports a failed call; null means it succeeded.
        /// </summary>
        internal mc_project_get_issuesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler type for mc_project_get_issue_headers completion.
    /// </summary>
    public delegate void mc_project_get_issue_headersCompletedEventHandler(object sender, mc_project_get_issue_headersCompletedEventArgs e);

    public partial class mc_project_get_issue_headersCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled set to true marks a call that stopped before finishing.
        /// </summary>
        internal mc_project_get_issue_headersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for handling mc_project_get_users completion.
    /// </summary>
    public delegate void mc_project_get_usersCompletedEventHandler(object sender, mc_project_get_usersCompletedEventArgs e);

    public partial class mc_project_get_usersCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// UserState gives back the caller's token, keeping concurrent calls distinct.
        /// </summary>
        internal mc_project_get_usersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Delegate for mc_projects_get_user_accessible completion events.
    /// </summary>
    public delegate void mc_projects_get_user_accessibleCompletedEventHandler(object sender, mc_projects_get_user_accessibleCompletedEventArgs e);

    public partial class mc_projects_get_user_accessibleCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// All three base values are fixed here and read-only afterwards.
        /// </summary>
        internal mc_projects_get_user_accessibleCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler shape for mc_project_get_categories completion.
    /// </summary>
    public delegate void mc_project_get_categoriesCompletedEventHandler(object sender, mc_project_get_categoriesCompletedEventArgs e);

    public partial class mc_project_get_categoriesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Built only inside this assembly, through this internal constructor.
        /// </summary>
        internal mc_project_get_categoriesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for mc_project_get_versions completion handlers.
    /// </summary>
    public delegate void mc_project_get_versionsCompletedEventHandler(object sender, mc_project_get_versionsCompletedEventArgs e);

    public partial class mc_project_get_versionsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A set Error means the call failed; check it before anything else.
        /// </summary>
        internal mc_project_get_versionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion delegate type for mc_project_version_add.
    /// </summary>
    public delegate void mc_project_version_addCompletedEventHandler(object sender, mc_project_version_addCompletedEventArgs e);

    public partial class mc_project_version_addCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled and Error come from the arguments unchanged.
        /// </summary>
        internal mc_project_version_addCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler type for mc_project_version_update completion.
    /// </summary>
    public delegate void mc_project_version_updateCompletedEventHandler(object sender, mc_project_version_updateCompletedEventArgs e);

    public partial class mc_project_version_updateCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// userState may be null, and UserState then reports null.
        /// </summary>
        internal mc_project_version_updateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for mc_project_version_delete completion handlers.
    /// </summary>
    public delegate void mc_project_version_deleteCompletedEventHandler(object sender, mc_project_version_deleteCompletedEventArgs e);

    public partial class mc_project_version_deleteCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// RaiseExceptionIfNecessary throws when this call was cancelled or failed.
        /// </summary>
        internal mc_project_version_deleteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Delegate for mc_project_get_released_versions completion events.
    /// </summary>
    public delegate void mc_project_get_released_versionsCompletedEventHandler(object sender, mc_project_get_released_versionsCompletedEventArgs e);

    public partial class mc_project_get_released_versionsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The internal constructor keeps instantiation within this assembly.
        /// </summary>
        internal mc_project_get_released_versionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler shape for mc_project_get_unreleased_versions completion.
    /// </summary>
    public delegate void mc_project_get_unreleased_versionsCompletedEventHandler(object sender, mc_project_get_unreleased_versionsCompletedEventArgs e);

    public partial class mc_project_get_unreleased_versionsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error is the exception that ended the call, or null.
        /// </summary>
        internal mc_project_get_unreleased_versionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for mc_project_get_attachments completion handlers.
    /// </summary>
    public delegate void mc_project_get_attachmentsCompletedEventHandler(object sender, mc_project_get_attachmentsCompletedEventArgs e);

    public partial class mc_project_get_attachmentsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// UserState matches this completion to the call that began it.
        /// </summary>
        internal mc_project_get_attachmentsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion delegate type for mc_project_get_custom_fields.
    /// </summary>
    public delegate void mc_project_get_custom_fieldsCompletedEventHandler(object sender, mc_project_get_custom_fieldsCompletedEventArgs e);

    public partial class mc_project_get_custom_fieldsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled true means the operation did not run to its end.
        /// </summary>
        internal mc_project_get_custom_fieldsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler type for mc_project_attachment_get completion.
    /// </summary>
    public delegate void mc_project_attachment_getCompletedEventHandler(object sender, mc_project_attachment_getCompletedEventArgs e);

    public partial class mc_project_attachment_getCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Derives from AsyncCompletedEventArgs, so handlers read Error, Cancelled and UserState.
        /// </summary>
        internal mc_project_attachment_getCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for mc_project_attachment_add completion handlers.
    /// </summary>
    public delegate void mc_project_attachment_addCompletedEventHandler(object sender, mc_project_attachment_addCompletedEventArgs e);

    public partial class mc_project_attachment_addCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Only this assembly can create these args, as the constructor is internal.
        /// </summary>
        internal mc_project_attachment_addCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Delegate for mc_project_attachment_delete completion events.
    /// </summary>
    public delegate void mc_project_attachment_deleteCompletedEventHandler(object sender, mc_project_attachment_deleteCompletedEventArgs e);

    public partial class mc_project_attachment_deleteCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A non-null exception tells the handler to treat the call as failed.
        /// </summary>
        internal mc_project_attachment_deleteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler shape for mc_filter_get completion.
    /// </summary>
    public delegate void mc_filter_getCompletedEventHandler(object sender, mc_filter_getCompletedEventArgs e);

    public partial class mc_filter_getCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// UserState identifies which mc_filter_get call this completion belongs to.
        /// </summary>
        internal mc_filter_getCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature for mc_filter_get_issues completion handlers.
    /// </summary>
    public delegate void mc_filter_get_issuesCompletedEventHandler(object sender, mc_filter_get_issuesCompletedEventArgs e);

    public partial class mc_filter_get_issuesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A null Error with Cancelled false means normal completion.
        /// </summary>
        internal mc_filter_get_issuesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion delegate type for mc_filter_get_issue_headers.
    /// </summary>
    public delegate void mc_filter_get_issue_headersCompletedEventHandler(object sender, mc_filter_get_issue_headersCompletedEventArgs e);

    public partial class mc_filter_get_issue_headersCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The base keeps exception, cancelled and userState for the handler to read.
        /// </summary>
        internal mc_filter_get_issue_headersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Handler type for mc_config_get_string completion.
    /// </summary>
    public delegate void mc_config_get_stringCompletedEventHandler(object sender, mc_config_get_stringCompletedEventArgs e);

    public partial class mc_config_get_stringCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled comes straight from the argument, unchanged by the base.
        /// </summary>
        internal mc_config_get_stringCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Signature that mc_issue_checkin completion handlers must match.
    /// </summary>
    public delegate void mc_issue_checkinCompletedEventHandler(object sender, mc_issue_checkinCompletedEventArgs e);

    public partial class mc_issue_checkinCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Internal constructor; handlers read Error, Cancelled and UserState from the base.
        /// </summary>
        internal mc_issue_checkinCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }
}
