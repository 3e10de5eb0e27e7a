/*
 * Stand-in for the native licensing client library that SelroVik.LMX wraps: only the functions
 * LMX calls. It is a licence check that refuses every checkout; it makes and reads no licence key.
 * Statuses and settings are numbered as LMX_STATUS and LMX_SETTINGS in LmxEnums.cs.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

enum { LMX_SUCCESS, LMX_INVALID_PARAMETER, LMX_NOT_IMPLEMENTED, LMX_LICENSE_NOT_FOUND, LMX_FEATURE_NOT_CHECKED_OUT };
enum { LMX_OPT_CUSTOM_HOSTID_FUNCTION = 2, LMX_SETTINGS_COUNT = 33 };
#define LMX_MAX_HOSTIDS 16

typedef struct
{
    int eHostidType;
    char szDescription[257];
    char szValue[257];
    int nValueSize;
    char pvValue[260];
} LMX_HOSTID;

typedef int (*LMX_CUSTOM_HOSTID_FUNCTION)(LMX_HOSTID *pHostid, int *npHostids);

typedef struct
{
    intptr_t options[LMX_SETTINGS_COUNT];
    char szError[4096];
} LMX_HANDLE;

int LMX_Init(LMX_HANDLE **pHandle)
{
    if (!pHandle)
        return LMX_INVALID_PARAMETER;
    *pHandle = calloc(1, sizeof(LMX_HANDLE));
    return *pHandle ? LMX_SUCCESS : LMX_INVALID_PARAMETER;
}

void LMX_Free(LMX_HANDLE *pHandle)
{
    free(pHandle);
}

int LMX_SetOption(LMX_HANDLE *pHandle, int eOption, intptr_t value)
{
    if (!pHandle || eOption < 0 || eOption >= LMX_SETTINGS_COUNT)
        return LMX_INVALID_PARAMETER;
    pHandle->options[eOption] = value;
    return LMX_SUCCESS;
}

int LMX_Checkout(LMX_HANDLE *pHandle, const char *szFeatureName, int nMajorVer, int nMinorVer, int nCount)
{
    LMX_HOSTID hostids[LMX_MAX_HOSTIDS] = { 0 };
    int nHostids = 0, nLength, i;
    LMX_CUSTOM_HOSTID_FUNCTION pCustomHostid;

    if (!pHandle || !szFeatureName)
        return LMX_INVALID_PARAMETER;
    pCustomHostid = (LMX_CUSTOM_HOSTID_FUNCTION)pHandle->options[LMX_OPT_CUSTOM_HOSTID_FUNCTION];
    if (pCustomHostid)
    {
        int nStat = pCustomHostid(hostids, &nHostids);
        if (nStat != LMX_SUCCESS)
            return nStat;
    }
    nLength = snprintf(pHandle->szError, sizeof pHandle->szError, "No license for %d of feature %s version %d.%d on host ids:",
                       nCount, szFeatureName, nMajorVer, nMinorVer);
    for (i = 0; i < nHostids && i < LMX_MAX_HOSTIDS && nLength < (int)sizeof pHandle->szError; ++i)
        nLength += snprintf(pHandle->szError + nLength, sizeof pHandle->szError - nLength, " %s=%s",
                            hostids[i].szDescription, hostids[i].szValue);
    return LMX_LICENSE_NOT_FOUND;
}

int LMX_Checkin(LMX_HANDLE *pHandle, const char *szFeatureName, int nCount)
{
    if (!pHandle || !szFeatureName)
        return LMX_INVALID_PARAMETER;
    snprintf(pHandle->szError, sizeof pHandle->szError, "Feature %s is not checked out", szFeatureName);
    return LMX_FEATURE_NOT_CHECKED_OUT;
}

const char *LMX_GetErrorMessageSimple(int nStat)
{
    switch (nStat)
    {
    case LMX_SUCCESS: return "Success";
    case LMX_INVALID_PARAMETER: return "Invalid parameter";
    case LMX_NOT_IMPLEMENTED: return "Not implemented";
    case LMX_LICENSE_NOT_FOUND: return "License not found";
    case LMX_FEATURE_NOT_CHECKED_OUT: return "Feature not checked out";
    default: return "Unknown status";
    }
}

const char *LMX_GetErrorMessage(LMX_HANDLE *pHandle)
{
    return pHandle ? pHandle->szError : LMX_GetErrorMessageSimple(LMX_INVALID_PARAMETER);
}

int LMX_GetVersion(void)
{
    return 1;
}
