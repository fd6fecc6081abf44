#!/bin/bash
# Prepares this machine for building, running and testing the suite:
# installs what a clean Debian machine lacks, starts the database server and writes the settings.
set -e
cd "$(dirname "$0")"

need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v mariadbd >/dev/null || need="$need mariadb-server"
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi

# The database server that data links point at (stands for SQL Server / Oracle).
if ! mysqladmin -uroot status >/dev/null 2>&1; then
    service mariadb start || (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 1 30); do mysqladmin -uroot status >/dev/null 2>&1 && break; sleep 1; done
fi

# XRTLIBLib stand-in: the configuration store (XlConfiguration) is the file this setting names.
mkdir -p /etc/mono/registry/LocalMachine/software/xrt/xrtlib /var/lib/fenvatec
cat > /etc/mono/registry/LocalMachine/software/xrt/xrtlib/values.xml <<'XML'
<values>
<value name="ConfigurationFile" type="string">/var/lib/fenvatec/XlConfiguration.xml</value>
</values>
XML
