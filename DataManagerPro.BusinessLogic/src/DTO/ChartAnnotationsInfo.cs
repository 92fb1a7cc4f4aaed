/*
 * Holds four untyped ArrayList collections, one per log kind, each created empty for every
 * instance and public so callers add to them directly.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace DataManagerPro.BusinessLogic.DTO
{
    [Serializable]
    public class ChartAnnotationsInfo
    {

        public ArrayList auditLogAnnotationList = new ArrayList();

        public ArrayList alarmLogAnnotationList = new ArrayList();

        public ArrayList batchLogAnnotationList = new ArrayList();

        public ArrayList totalizerLogAnnotationList = new ArrayList();
    }
}
