/*
 * Defines the logger's command-line switches as typed, read-only properties over ArgumentsBase,
 * shared through one lazily created instance. Attributes on each property declare its aliases,
 * help description, optional example and default value. Each getter reads the parsed value from
 * the base indexer under the property's own name and casts it to the declared type. The service
 * switches and the elevated-mode switch carry ArgumentOptions.Internal. HasUnmatchedArguments
 * looks across all parsed values for any whose IsExplicit flag is set.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Collections.Specialized;
using Lorvirix.Collections;
using Lorvirix.ComponentModel;
using Lorvirix.Configuration;
using Lorvirix.ServiceProcess;
using Lorvirix.S7FileLogger;

internal sealed class ArgumentsSettings : ArgumentsBase
{
   /// <summary>
   /// Holds the shared instance. It stays null until Instance is first called.
   /// </summary>
   private static ArgumentsSettings _current;

   /// <summary>
   /// Creates the settings on the first call and returns that same object on every later call.
   /// </summary>
   public static ArgumentsSettings Instance()
   {
      if(_current == null)
      { _current = new ArgumentsSettings(); }

      return _current;
   }

   /// <summary>
   /// String switches declare null as their default. Casting a null value to String is allowed, so
   /// these getters can return null.
   /// </summary>
   [ArgumentAlias("license.apply")]
   [ArgumentDescription("Applies a licence code.", Example = @"/ApplyLicenseCode=CODE")]
   [DefaultArgumentValue(null)]
   public String ApplyLicenseCode { get { return (String)this["ApplyLicenseCode"]; } }

   /// <summary>
   /// Boolean and enum getters unbox the stored value. The value must be a boxed value of exactly
   /// that type, because unboxing null or another type throws.
   /// </summary>
   [ArgumentAlias("c")]
   [ArgumentAlias("capture")]
   [ArgumentDescription("Capture one record for each channel.")]
   [DefaultArgumentValue(false)]
   public Boolean CaptureOne { get { return (Boolean)this["CaptureOne"]; } }

   [ArgumentAlias("svc.config")]
   [ArgumentAlias("service.configure")]
   [ArgumentDescription("Configures the service.")]
   [ArgumentOptions(ArgumentOptions.Internal)]
   [DefaultArgumentValue(false)]
   public Boolean ConfigureService { get { return (Boolean)this["ConfigureService"]; } }

   [ArgumentAlias("cl")]
   [ArgumentAlias("consolelogger")]
   [ArgumentDescription("Print records to the console.")]
   [DefaultArgumentValue(false)]
   public Boolean ConsoleLoggerIsEnabled { get { return (Boolean)this["ConsoleLoggerIsEnabled"]; } }

   [ArgumentAlias("svc.install")]
   [ArgumentAlias("service.install")]
   [ArgumentDescription("Install service.")]
   [ArgumentOptions(ArgumentOptions.Internal)]
   [DefaultArgumentValue(false)]
   public Boolean InstallService { get { return (Boolean)this["InstallService"]; } }

   /// <summary>
   /// Set by the elevated relaunch (ServiceLauncher.ARG_UAC): the process performs the service
   /// steps and exits without a run mode.
   /// </summary>
   [ArgumentAlias("uac")]
   [ArgumentDescription("Performs the elevated steps only.")]
   [ArgumentOptions(ArgumentOptions.Internal)]
   [DefaultArgumentValue(false)]
   public Boolean IsUserAccountControlMode { get { return (Boolean)this["IsUserAccountControlMode"]; } }

   /// <summary>
   /// Returns false when there are no values or when none is explicit, and true as soon as one
   /// value has IsExplicit set. For example, a single explicit /c among defaulted values gives
   /// true.
   /// </summary>
   public Boolean HasUnmatchedArguments()
   { return !(this.PropertyValues.Count == 0 || this.PropertyValues.All(i => !i.IsExplicit)); }

   /// <summary>
   /// ProjectFilePath is the only property marked DefaultArgument. Its four aliases differ from the
   /// svc.-prefixed aliases of ServiceProjectFilePath, so the two paths are set by different
   /// switches.
   /// </summary>
   [ArgumentAlias("p")]
   [ArgumentAlias("prj")]
   [ArgumentAlias("proj")]
   [ArgumentAlias("project")]
   [ArgumentDescription("The full qualified file path of the project.", Example = @"/p=""C:\Users\UserName\Documents\Project.fgg""")]
   [DefaultArgument]
   [DefaultArgumentValue(null)]
   public String ProjectFilePath { get { return (String)this["ProjectFilePath"]; } }

   [ArgumentAlias("license.remove")]
   [ArgumentDescription("Removes the licence code.", Example = @"/RemoveLicenseCode")]
   [DefaultArgumentValue(null)]
   public String RemoveLicenseCode { get { return (String)this["RemoveLicenseCode"]; } }

   [ArgumentAlias("svc")]
   [ArgumentAlias("service")]
   [ArgumentDescription("Run as service.")]
   [ArgumentOptions(ArgumentOptions.Internal)]
   [DefaultArgumentValue(false)]
   public Boolean RunAsService { get { return (Boolean)this["RunAsService"]; } }

   /// <summary>
   /// This path is separate from ProjectFilePath and is marked Internal, like the other service
   /// switches.
   /// </summary>
   [ArgumentAlias("svc.p")]
   [ArgumentAlias("svc.prj")]
   [ArgumentAlias("svc.proj")]
   [ArgumentAlias("svc.project")]
   [ArgumentDescription("The full qualified file path of the project used by the service.", Example = @"/svc.p=""C:\Users\UserName\Documents\ServiceProject.fgg""")]
   [ArgumentOptions(ArgumentOptions.Internal)]
   [DefaultArgumentValue(null)]
   public String ServiceProjectFilePath { get { return (String)this["ServiceProjectFilePath"]; } }

   [ArgumentAlias("?")]
   [ArgumentAlias("h")]
   [ArgumentAlias("help")]
   [ArgumentDescription("Shows this help.")]
   [DefaultArgumentValue(false)]
   public Boolean ShowHelp { get { return (Boolean)this["ShowHelp"]; } }

   [ArgumentAlias("svc.start")]
   [ArgumentAlias("service.start")]
   [ArgumentDescription("Start service.")]
   [ArgumentOptions(ArgumentOptions.Internal)]
   [DefaultArgumentValue(false)]
   public Boolean StartService { get { return (Boolean)this["StartService"]; } }

   [ArgumentAlias("svc.stop")]
   [ArgumentAlias("service.stop")]
   [ArgumentDescription("Stop service.")]
   [ArgumentOptions(ArgumentOptions.Internal)]
   [DefaultArgumentValue(false)]
   public Boolean StopService { get { return (Boolean)this["StopService"]; } }

   [ArgumentAlias("svc.uninstall")]
   [ArgumentAlias("service.uninstall")]
   [ArgumentDescription("Uninstall service.")]
   [ArgumentOptions(ArgumentOptions.Internal)]
   [DefaultArgumentValue(false)]
   public Boolean UninstallService { get { return (Boolean)this["UninstallService"]; } }

   /// <summary>
   /// Defaults to Verbosity.None. The text after /v= must name a member of the Verbosity enum, as
   /// the example shows.
   /// </summary>
   [ArgumentAlias("v")]
   [ArgumentAlias("verbosity")]
   [ArgumentDescription("Messages to show: None, Console or Gui.", Example = @"/v=Console")]
   [DefaultArgumentValue(Verbosity.None)]
   public Verbosity Verbosity { get { return (Verbosity)this["Verbosity"]; } }
}
