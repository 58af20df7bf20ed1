#!/usr/bin/env bash
# Removes what stubs/register-msinfo32.sh registered, so the About box hides System Info. Run as root.
set -eu
rm -rf "/etc/mono/registry/LocalMachine/software/microsoft/shared tools/msinfo"
