/*
 * Stand-in for Smui.dll, the host postage program's own native library, which the add-in
 * calls through SmuiApi. Built as libSmui.so beside TalveVo.dll. It logs, answers signed in
 * (unless SMUI_SIGNED_OUT, below, says otherwise), and answers the mailpiece and
 * international-service questions from the table below; the
 * account's app capabilities answer "not enabled" unless a test turns one on with
 * SmuiTestSetAppCaps.
 *
 * Settings (environment): SMUI_LOG names the log file (else stderr); SMUI_CANCEL_PROGRESS=1
 * makes progress report a cancel; SMUI_SIGNED_OUT=1 makes it answer signed out; a debug-registry
 * value NAME is read from the variable NAME.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The host's ids, the same ones the example host passes to SetMailpieceList and SetMailClassList. */
enum { MP_UNKNOWN, MP_LETTER, MP_LARGE_ENVELOPE, MP_PACKAGE, MP_THICK_ENVELOPE, MP_FLAT_RATE_ENVELOPE,
       MP_LEGAL_FLAT_RATE_ENVELOPE, MP_SMALL_FLAT_RATE_BOX, MP_FLAT_RATE_BOX, MP_LARGE_FLAT_RATE_BOX };
enum { MC_INTL_FIRST_CLASS = 12, MC_INTL_PRIORITY = 13, MC_INTL_EXPRESS = 14 };

static const struct { int id, large, small, legal, flat_rate; } mailpieces[] = {
    { MP_LETTER, 0, 1, 0, 0 },
    { MP_LARGE_ENVELOPE, 1, 0, 0, 0 },
    { MP_PACKAGE, 0, 0, 0, 0 },
    { MP_THICK_ENVELOPE, 0, 0, 0, 0 },
    { MP_FLAT_RATE_ENVELOPE, 0, 0, 0, 1 },
    { MP_LEGAL_FLAT_RATE_ENVELOPE, 0, 0, 1, 1 },
    { MP_SMALL_FLAT_RATE_BOX, 0, 1, 0, 1 },
    { MP_FLAT_RATE_BOX, 0, 0, 0, 1 },
    { MP_LARGE_FLAT_RATE_BOX, 1, 0, 0, 1 },
};

/* InternationalService numbers (InternationalService.cs) with their mail class and mailpiece. */
static const struct { int service, mail_class, mailpiece; } services[] = {
    { 1, MC_INTL_EXPRESS, MP_PACKAGE },
    { 10, MC_INTL_EXPRESS, MP_FLAT_RATE_ENVELOPE },
    { 18, MC_INTL_EXPRESS, MP_LEGAL_FLAT_RATE_ENVELOPE },
    { 19, MC_INTL_EXPRESS, MP_FLAT_RATE_BOX },
    { 2, MC_INTL_PRIORITY, MP_PACKAGE },
    { 8, MC_INTL_PRIORITY, MP_FLAT_RATE_ENVELOPE },
    { 17, MC_INTL_PRIORITY, MP_LEGAL_FLAT_RATE_ENVELOPE },
    { 16, MC_INTL_PRIORITY, MP_SMALL_FLAT_RATE_BOX },
    { 9, MC_INTL_PRIORITY, MP_FLAT_RATE_BOX },
    { 11, MC_INTL_PRIORITY, MP_LARGE_FLAT_RATE_BOX },
    { 15, MC_INTL_FIRST_CLASS, MP_PACKAGE },
    { 14, MC_INTL_FIRST_CLASS, MP_LARGE_ENVELOPE },
    { 13, MC_INTL_FIRST_CLASS, MP_LETTER },
};

#define COUNT(a) (sizeof(a) / sizeof((a)[0]))

/* App capabilities: bit 0 e-mail notification, bits 8+ profile types, bits 40+ provider types. */
static uint64_t app_caps;

void SmuiTestSetAppCaps(uint64_t caps) { app_caps = caps; }

int32_t ShipperLogMessage(const char *msg, int32_t level)
{
    const char *path = getenv("SMUI_LOG");
    FILE *log = path && *path ? fopen(path, "a") : NULL;
    fprintf(log ? log : stderr, "[%d] %s\n", level, msg ? msg : "");
    if (log)
        fclose(log);
    return 0;
}

void ShipperDisplayHelp(int32_t help_id)
{
    char msg[64];
    snprintf(msg, sizeof msg, "Help requested: %d", help_id);
    ShipperLogMessage(msg, 0);
}

const char *ShipperPreprocessXml(const char *xml)
{
    static char *copy;
    free(copy);
    copy = xml ? strdup(xml) : NULL;
    return copy;
}

int32_t ShipperIsConnected(void)
{
    const char *signed_out = getenv("SMUI_SIGNED_OUT");
    return !(signed_out && strcmp(signed_out, "1") == 0);
}

const char *ShipperGetBatchShippingAuthenticator(void) { return "smui-stand-in-sign-in"; }

int32_t ShipperGetCustomerID(void) { return 1; }

void ShipperSetOldAndNewCustomerIDs(int32_t old_id, int32_t new_id) { (void)old_id; (void)new_id; }

uint64_t ShipperGetAppCaps(void) { return app_caps; }

int32_t IsShipperEmailNotificationAppCapEnabled(void) { return (app_caps & 1) != 0; }

int32_t IsShipperProfileTypeAppCapEnabled(int32_t type) { return type >= 0 && type < 32 && (app_caps >> (8 + type) & 1); }

int32_t IsShipperProviderTypeAppCapEnabled(int32_t type) { return type >= 0 && type < 24 && (app_caps >> (40 + type) & 1); }

const char *ShipperGetRestrictedDebugRegString(const char *name) { return name ? getenv(name) : NULL; }

int32_t ShipperGetRestrictedDebugRegBool(const char *name)
{
    const char *value = ShipperGetRestrictedDebugRegString(name);
    return value && (strcmp(value, "1") == 0 || strcasecmp(value, "true") == 0);
}

int32_t ShipperGetRestrictedDebugRegInt(const char *name, int32_t default_value)
{
    const char *value = ShipperGetRestrictedDebugRegString(name);
    return value && *value ? atoi(value) : default_value;
}

static int mailpiece_index(int32_t mailpiece)
{
    for (size_t i = 0; i < COUNT(mailpieces); i++)
        if (mailpieces[i].id == mailpiece)
            return (int)i;
    return -1;
}

int32_t ShipperIsMailpieceLarge(int32_t m) { int i = mailpiece_index(m); return i >= 0 && mailpieces[i].large; }
int32_t ShipperIsMailpieceSmall(int32_t m) { int i = mailpiece_index(m); return i >= 0 && mailpieces[i].small; }
int32_t ShipperIsMailpieceLegalSize(int32_t m) { int i = mailpiece_index(m); return i >= 0 && mailpieces[i].legal; }
int32_t ShipperIsMailpieceFlatRate(int32_t m) { int i = mailpiece_index(m); return i >= 0 && mailpieces[i].flat_rate; }

void ShipperInternationalServiceToMailClassMailpiece(int32_t service, int32_t *mail_class, int32_t *mailpiece)
{
    *mail_class = 0;
    *mailpiece = MP_UNKNOWN;
    for (size_t i = 0; i < COUNT(services); i++)
        if (services[i].service == service) {
            *mail_class = services[i].mail_class;
            *mailpiece = services[i].mailpiece;
            return;
        }
}

int32_t ShipperGetInternationalService(int32_t mail_class, int32_t mailpiece)
{
    for (size_t i = 0; i < COUNT(services); i++)
        if (services[i].mail_class == mail_class && services[i].mailpiece == mailpiece)
            return services[i].service;
    for (size_t i = 0; i < COUNT(services); i++)
        if (services[i].mail_class == mail_class && services[i].mailpiece == MP_PACKAGE)
            return services[i].service;
    return 0;
}

int32_t ShipperPostbackWarningNag(int32_t hwnd) { (void)hwnd; return 1; }

void ShipperProgressSetTotal(int32_t hwnd, int32_t total) { fprintf(stderr, "progress %d: total %d\n", hwnd, total); }

void ShipperProgressUpdateStatus(int32_t hwnd, const char *msg, int32_t done)
{
    fprintf(stderr, "progress %d: %s (%d)\n", hwnd, msg ? msg : "", done);
}

int32_t ShipperProgressIsCancelRequested(int32_t hwnd)
{
    (void)hwnd;
    const char *cancel = getenv("SMUI_CANCEL_PROGRESS");
    return cancel && strcmp(cancel, "1") == 0;
}
