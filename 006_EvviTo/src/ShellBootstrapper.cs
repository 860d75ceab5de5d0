/*
 * Starts the application around ShellViewModel and supplies the Caliburn.Micro container hooks.
 * The constructor registers a binding convention for DockingAdapter. Configure then chains a
 * keyboard-shortcut parser ahead of the standard trigger parser and builds a MEF container from
 * every assembly in AssemblySource. It also exports a single window manager, a single event
 * aggregator and the container itself. GetInstance, GetAllInstances and BuildUp all resolve
 * through the container that Configure creates, so Configure has to run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition;
using System.Windows;
using EvviTo.Controls;


namespace EvviTo
{
    public class ShellBootstrapper : Bootstrapper<ShellViewModel>
    {
        private CompositionContainer container;

        private static NLogLogger Logger = new NLogLogger(typeof(ShellBootstrapper));
        public ShellBootstrapper():
            base(true)            
        {
            try
            {
                Logger.Debug("Entered Constructor");
                // By this convention, a DockingAdapter named after a view-model property binds
                // that property to ItemsSource, uses DataContext as its parameter property and
                // Loaded as its default event.
                ConventionManager.AddElementConvention<DockingAdapterMVVM.DockingAdapter>(DockingAdapterMVVM.DockingAdapter.ItemsSourceProperty, "DataContext", "Loaded");
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        protected override void Configure()
        {
            try
            {
                Logger.Debug("Entered Configure");
                // The existing parser is captured before it is replaced, so that trigger text
                // without "Shortcut" still goes through the standard parsing.
                Func<DependencyObject, string, System.Windows.Interactivity.TriggerBase> currentParser = Parser.CreateTrigger;


                Parser.CreateTrigger = (target, triggerText) =>
                {
                    return ShortcutParser.CanParse(triggerText) ? ShortcutParser.CreateTrigger(triggerText) : currentParser(target, triggerText);
                };

                // The catalog covers every assembly listed in AssemblySource.Instance, so exported
                // parts in any of them can be resolved.
                container = new CompositionContainer(new AggregateCatalog(AssemblySource.Instance.Select(x => new AssemblyCatalog(x)).OfType<ComposablePartCatalog>()));

                var batch = new CompositionBatch();

                batch.AddExportedValue<IWindowManager>(new WindowManager());
                batch.AddExportedValue<IEventAggregator>(new EventAggregator());
                // The container exports itself, so parts can import it and resolve further
                // instances on demand.
                batch.AddExportedValue(container);

                container.Compose(batch);
                Logger.Debug("Exited Configure");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        protected override object GetInstance(Type serviceType, string key)
        {
            Logger.Debug("Entered GetInstance");
            // A non-empty key is used as the contract name as it stands. Otherwise the contract
            // name is derived from the type, which makes named exports take priority over the
            // type.
            var contract = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;
            var exports = container.GetExportedValues<object>(contract);

            // When several exports match, only the first is returned; when none match, the
            // exception below is thrown.
            if (exports.Any())
                return exports.First();

            throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }

        protected override void BuildUp(object instance)
        {
            container.SatisfyImportsOnce(instance);
        }
    }
}
