/*
 * Runs XSL transforms for a channel's entities on top of DataTransformator. The constructor
 * registers the XSL extension objects built from the configuration and relation database.
 * Transform(Channel) copies the channel's folders into the inherited location properties. For each
 * entity it then pushes the entity's Mode, plus any FileDownloader, into the
 * DataConnectorXslExtension objects before running that entity's transforms. Because these
 * extension objects are shared, each entity must be prepared before its own transforms run.
 */
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {

    public class DataConnectorTransformator : DataTransformLayer.DataTransformator {

        /// <summary>
        /// Builds the transformator with no relation database, passing null for it.
        /// </summary>
        public DataConnectorTransformator(Configurations.Configuration configuration) : this(configuration, null) { }
        /// <summary>
        /// Stays null unless a caller sets it; only a non-null value is passed on to the
        /// extensions.
        /// </summary>
        private FileDownloader _fileDownloader = null;

        /// <summary>
        /// The extensions are added to the inherited XslExtensions collection once, here, and the
        /// same instances serve every later entity.
        /// </summary>
        public DataConnectorTransformator(Configurations.Configuration configuration, IRelationDatabase relationDatabase) {

            Configuration = configuration;
            RelationDatabase = relationDatabase;

            // Transformace data souboru z kanalu
            XslExtensions.AddRange(XslExtensionType.GetXslExtensionsInstance(configuration, relationDatabase));
        }

        private Configurations.Configuration _configuration;
        protected Configurations.Configuration Configuration {
            get { return _configuration; }
            private set { _configuration = value; }
        }

        private IRelationDatabase _relationDatabase;
        protected IRelationDatabase RelationDatabase {
            get { return _relationDatabase; }
            private set { _relationDatabase = value; }
        }

        /// <summary>
        /// FileDownloader used for downloading files when direct download is turned OFF.
        /// </summary>
        public FileDownloader FileDownloader {
            // The getter is private, so from outside the property can only be set.
            private get { return _fileDownloader; }
            set { _fileDownloader = value; }
        }

        /// <summary>
        /// Transformuje entity daneho kanalu.
        /// </summary>
        /// <param name="channel">kanal s transformovatelnými entitami</param>
        public void Transform(Channel channel) {
            // The inherited location properties are overwritten on each call, so they keep the
            // last channel's values afterwards.
            this.SourceDataLocation = channel.Locations.SourceDataLocation;
            this.SourceDataLocationCopy = channel.Locations.SourceDataLocationCopy;
            this.StylesheetLocation = channel.Locations.StylesheetLocation;
            this.TargetDataLocation = channel.Locations.TargetDataLocation;

            TransformEntites(channel.Entites);
        }

        private void TransformEntites(IEnumerable<ExchangeEntity> entites) {
            foreach (var entity in entites) {
                // The mode must be set before the loop below, or the transforms would run with the
                // previous entity's mode.
                PrepareTransformEntites(entity);

                foreach (Transform transform in entity.Transfers) {
                    // This calls the inherited Transform overload for a single Transform, not
                    // Transform(Channel); each Transfers item is cast to Transform.
                    Transform(transform);
                }
            }
        }

        /// <summary>
        /// Only DataConnectorXslExtension objects are changed. A null FileDownloader is skipped, so
        /// a downloader set for an earlier entity stays on the extension.
        /// </summary>
        private void PrepareTransformEntites(ExchangeEntity ExEntity) {
            //Nastavi objektum produzujicim transformace mod entity
            foreach (XslExtensionItem item in XslExtensions) {
                if (item.XslExtensionObject is DataExchangeLayer.DataConnectorXslExtension) {
                    ((DataExchangeLayer.DataConnectorXslExtension)item.XslExtensionObject).Mode = ExEntity.Mode;

                    if (FileDownloader != null)
                        ((DataExchangeLayer.DataConnectorXslExtension)item.XslExtensionObject).FileDownloader = this.FileDownloader;
                }

            }
        }

        /// <summary>
        /// Updates only StylesheetLocation; the source and target locations keep whatever was set
        /// before.
        /// </summary>
        public void PrepareTransformElement(ExchangeEntity ExEntity, Locations Locate) {
            this.StylesheetLocation = Locate.StylesheetLocation;
            PrepareTransformEntites(ExEntity);
        }

        /// <summary>
        /// Skips null and disabled elements and drops null results, so the list may be shorter than
        /// TransferElements or empty.
        /// </summary>
        public List<PrecompiledDataTransformElement> GeneratePreCompiledTranforms(ExchangeEntity ExEntity) {

            List<PrecompiledDataTransformElement> lPrecompiled = new List<PrecompiledDataTransformElement>();

            PrecompiledDataTransformElement precompiled;

            foreach (TransformElement te in ExEntity.TransferElements) {
                if (te != null && te.IsEnable) {
                    precompiled = this.GeneratePreCompiledTranform(te);
                    if (precompiled != null)
                        lPrecompiled.Add(precompiled);
                }
            }

            return lPrecompiled;
        }
    }
}
